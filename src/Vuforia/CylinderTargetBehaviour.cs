/*
 * Concrete Vuforia cylinder target component; all its behaviour comes from the abstract base.
 */
namespace Vuforia
{
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}
