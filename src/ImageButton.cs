/*
 * Makes image buttons act as a single-choice group. OnDown selects this button and queues two
 * events, one carrying the button and one carrying its identifier. Each button registered for the
 * first event deselects itself unless it is the sender.
 */
using UnityEngine;
using com.jalvalix.eventManager;
using UnityEngine.UI;

public class ImageButton : MonoBehaviour, IEventListener {
	public string identifier;
	public Material outlineMat;
	Material defaultMat;
	
	SpriteRenderer sr;
	public Image img;
	public Image spinner;
	bool isFilling;
	bool selected;

	bool eventCalled;

	/// <summary>
	/// Selecting applies outlineMat, or the material captured in Awake when outlineMat is not
	/// assigned.
	/// </summary>
	public bool Selected {
		get {
			return selected;
		}
		set {
			selected = value;
			
			if (selected)
			{
				img.material = outlineMat ?? defaultMat;
			}
			else
			{
				img.material = defaultMat;
			}
		}
	}
	
	void Awake () {
		EventManager.instance.AddListener(this, "ImageTouchedEvent");
		if (!img) {
			img = gameObject.GetComponent<Image>();
		}
		// Captured before any selection, so deselecting restores the original look.
		defaultMat = img.material;
	}

	void Start () {

	}

	void Update () {
		
	}

	public void OnDown() {

		Selected = true;
		EventManager.instance.QueueEvent(new ImageTouchedEvent(this));
		EventManager.instance.QueueEvent(new ImageSelectedEvent(identifier));
	}
	
	public void OnUp() {
		eventCalled = false;
		isFilling = false;
	}

	public bool HandleEvent (IEvent evt) {
		switch (evt.GetName()) {
		case "ImageTouchedEvent": 
			print(gameObject.name+"  "+ evt.GetData());
		if (evt.GetData() is ImageButton && (ImageButton) evt.GetData() != this) {
				Selected = false;
			}
			break;
		default:
			break;
		}
		
		return true;
	}
}
