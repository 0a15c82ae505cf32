// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static void Destroy(Object obj)
        {
            PlayerLoop.DestroyLater(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            PlayerLoop.DestroyLater(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            PlayerLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go)
            {
                return go.Clone() as T;
            }
            Component component = original as Component;
            GameObject copy = component.gameObject.Clone();
            return copy.GetComponent(component.GetType()) as T;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            GameObject go = copy as GameObject ?? ((Component)copy).gameObject;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Component found = go.GetComponent(type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // Gives only the name, unlike Unity, whose ToString adds the type in brackets after
            // the name.
            return name;
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool activeSelfFlag = true;
        internal bool keptOnLoad;
        internal bool inScene;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            AddComponent<Transform>();
            if (inScene)
            {
                PlayerLoop.Register(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return activeSelfFlag && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// A new object's tag is null and any string is taken here, unlike Unity, which starts at
        /// "Untagged" and throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; }

        public int layer { get; set; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            if (!wasActive && activeInHierarchy)
            {
                PlayerLoop.Activated(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                PlayerLoop.Deactivated(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (inScene && activeInHierarchy)
            {
                PlayerLoop.Awaken(component);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            // The name is copied once when the component is attached, so renaming the object later
            // leaves the component's name as it was, unlike Unity, where a component's name is
            // always its GameObject's name.
            component.name = name;
            component.owner = this;
            components.Add(component);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children and their components are included, unlike Unity, whose
            // GetComponentsInChildren and GetComponentInChildren skip inactive objects by default.
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        internal IEnumerable<Component> Components
        {
            get { return components; }
        }

        /// <summary>
        /// A copy of this object, its components (field by field) and its children, put in the scene.
        /// As in Unity, a field of a copied component that points into this object's hierarchy
        /// points at the same place in the copy.
        /// </summary>
        internal GameObject Clone()
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Clone(null, copies);
            foreach (Object each in copies.Values)
            {
                (each as Component)?.PointInto(copies);
            }
            copy.MoveIntoScene();
            return copy;
        }

        GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy keeps the original's name, unlike Unity's Instantiate, which adds "(Clone)"
            // to it.
            GameObject copy = new GameObject(name, false);
            copies[this] = copy;
            copy.activeSelfFlag = activeSelfFlag;
            copy.components.Clear();
            foreach (Component component in components)
            {
                Component clone = component.Copy();
                clone.owner = copy;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            copy.transform.children.Clear();
            copy.transform.parentTransform = parent;
            foreach (Transform child in transform.children.ToArray())
            {
                copy.transform.children.Add(child.gameObject.Clone(copy.transform, copies).transform);
            }
            return copy;
        }

        internal void MoveIntoScene()
        {
            Register();
            if (activeInHierarchy)
            {
                PlayerLoop.Activated(this);
            }
        }

        void Register()
        {
            inScene = true;
            PlayerLoop.Register(this);
            foreach (Transform child in transform)
            {
                child.gameObject.Register();
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>
        /// Points this copy's fields (and the items of its array fields) that hold an original of
        /// copies at that original's copy.
        /// </summary>
        internal void PointInto(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object[] array)
                    {
                        Object[] items = (Object[])array.Clone();
                        for (int i = 0; i < items.Length; i++)
                        {
                            items[i] = CopyOf(items[i], copies);
                        }
                        field.SetValue(this, items);
                    }
                    else if (value is Object reference)
                    {
                        field.SetValue(this, CopyOf(reference, copies));
                    }
                }
            }
        }

        static Object CopyOf(Object original, Dictionary<Object, Object> copies)
        {
            Object copy;
            return !ReferenceEquals(original, null) && copies.TryGetValue(original, out copy) ? copy : original;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Only parent positions are added; Unity's world position also applies the parents'
            // rotation and scale, which this stub ignores.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // Gives and sets the local rotation, unlike Unity, where rotation is the world
            // rotation made up with every parent's rotation.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // Only direct children are matched, by exact name, unlike Unity's Find, which also
            // takes a path of names split by "/".
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            // The local position is kept, so the world position moves with the new parent, unlike
            // Unity's SetParent, which keeps the world position by default.
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.inScene && !gameObject.inScene)
                {
                    gameObject.MoveIntoScene();
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag != value)
                {
                    enabledFlag = value;
                    PlayerLoop.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = copy.onEnableCalled = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            PlayerLoop.StopCoroutine(routine);
        }

        public void StopAllCoroutines()
        {
            PlayerLoop.StopAllCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.Invoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.Invoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            PlayerLoop.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoop.IsInvoking(this, methodName);
        }
    }
}
