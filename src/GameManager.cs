/*
 * Scene-level holder that exposes the input controller, camera follow and robot relation
 * components assigned in the inspector; InputInstaller binds this instance into the Zenject
 * container.
 */
using UnityEngine;

namespace BriraVo
{
    public class GameManager : MonoBehaviour
    {
        [SerializeField] private InputController inputController;
        [SerializeField] private CameraFollow cameraFollow;
        [SerializeField] private RobotsRelation robotsRelation;

        public InputController InputController => inputController;
        public CameraFollow CameraFollow => cameraFollow;
        public RobotsRelation RobotsRelation => robotsRelation;
    }
}
