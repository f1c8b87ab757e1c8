// Stand-in for the Zenject injection library: bindings, [Inject] fields, installers and the scene context.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute { }

    public class DiContainer
    {
        readonly Dictionary<Type, Lazy<object>> singles = new();

        /// <summary>
        /// Nothing is registered until AsSingle runs, and binding a type again replaces it; Zenject
        /// binds as transient by default and reports several matches on resolve.
        /// </summary>
        public ScopeBinder Bind<T>() where T : new() => new(() => singles[typeof(T)] = new Lazy<object>(() => new T()));

        public ScopeBinder BindInstance<T>(T instance) => new(() => singles[typeof(T)] = new Lazy<object>(() => instance));

        public T Resolve<T>() => (T)Resolve(typeof(T));

        object Resolve(Type type) =>
            singles.TryGetValue(type, out var single) ? single.Value : throw new InvalidOperationException("Unable to resolve " + type.Name);

        /// <summary>Fills the [Inject] fields, private ones included.</summary>
        public void Inject(object target)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsDefined(typeof(InjectAttribute))) f.SetValue(target, Resolve(f.FieldType));
        }
    }

    public class ScopeBinder
    {
        readonly Action bind;
        internal ScopeBinder(Action bind) => this.bind = bind;
        public void AsSingle() => bind();
    }

    public class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }
        public virtual void InstallBindings() { }
    }

    /// <summary>Wakes first in its scene: installs its installers, then injects every behaviour, inactive ones too.</summary>
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new();
        public DiContainer Container { get; } = new();

        void Awake()
        {
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true)) Container.Inject(b);
        }
    }
}
