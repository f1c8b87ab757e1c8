/*
 * Zenject installer that registers one shared InputMaster and the scene's GameManager for
 * injection, such as into InputController's inputMaster field.
 */
using UnityEngine;
using Zenject;

namespace BriraVo
{
    public class InputInstaller : MonoInstaller
    {
        [SerializeField] private GameManager gameManager;
        
        public override void InstallBindings()
        {
            Container.Bind<InputMaster>().AsSingle();
            
            Container.BindInstance(gameManager).AsSingle();
        }
    }
}
