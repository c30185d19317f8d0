// A plain stand-in for the Unity engine: objects, components and the messages Unity sends them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies public fields, pointing those that point at the original or its components at the
        // copy's, and sends Awake to the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject t_copy = new GameObject(original.name + "(Clone)");
            List<Component> t_from = original.components;
            for(int i = 1; i < t_from.Count; i++)
            {
                t_copy.Add((Component)Activator.CreateInstance(t_from[i].GetType()));
            }
            for(int i = 0; i < t_from.Count; i++)
            {
                foreach(FieldInfo t_field in t_from[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object t_value = t_field.GetValue(t_from[i]);
                    if(t_value == original)
                    {
                        t_value = t_copy;
                    }
                    else if(t_value is Component t_component && t_component.gameObject == original)
                    {
                        t_value = t_copy.components[t_from.IndexOf(t_component)];
                    }
                    t_field.SetValue(t_copy.components[i], t_value);
                }
            }
            t_copy.transform.position = position;
            t_copy.transform.rotation = rotation;
            t_copy.SetActive(original.activeSelf);
            foreach(Component t_component in t_copy.components.ToArray())
            {
                // Awake is sent even to an inactive copy here; Unity waits until the object is
                // activated.
                GameObject.Call(t_component, "Awake", null);
            }
            return t_copy;
        }

        public static void Destroy(Object obj)
        {
            // Removal happens at once and anything that is not a GameObject is ignored. Unity
            // destroys at the end of the frame and also destroys components.
            Host.scene.Remove(obj as GameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Passing a component throws an invalid cast here; Unity keeps that component's
            // GameObject.
            Host.kept.Add((GameObject)target);
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only the flag is set here; Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T t_component = Add(new T());
            Call(t_component, "Awake", null);
            return t_component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach(Component t_component in components.ToArray())
            {
                Call(t_component, methodName, value);
            }
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal static void Call(Component component, string methodName, object value)
        {
            MethodInfo t_method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if(component is MonoBehaviour && t_method != null)
            {
                t_method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, t_method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public void Rotate(Vector3 eulers)
        {
            rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
