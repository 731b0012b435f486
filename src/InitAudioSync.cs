/*
 * An AudioSync subclass whose only member is an empty Awake.
 */
using UnityEngine;

public class InitAudioSync : AudioSync {

    void Awake () {
    }
}
