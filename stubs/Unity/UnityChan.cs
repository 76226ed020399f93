// Stand-in for the UnityChan spring-bone scripts (SpringManager, SpringBone): plain components with the fields that
// the scripts read and write. Nothing moves.
using UnityEngine;

namespace UnityChan
{
    public class SpringManager : MonoBehaviour
    {
        public Transform actorPosition;
    }

    public class SpringBone : MonoBehaviour
    {
        public float stiffnessForce = 0.01f;
    }
}
