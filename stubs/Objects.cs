// Stand-in for Unity's object model (Object, GameObject, Component, Transform, RectTransform,
// MonoBehaviour and its coroutines): a tree of named objects with components. The current scene's
// root objects and the running coroutines are open to the player host, which drives them.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public bool destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only a GameObject can be cloned here and rotation is ignored, where Unity clones any
            // Object and applies the rotation.
            GameObject clone = ((GameObject)(Object)original).Clone();
            clone.transform.position = position;
            GameObject.scene.Add(clone);
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj)
        {
            // Only sets a flag: the object or component stays in place and GetComponent still
            // returns a destroyed component, unlike Unity, which removes it at the end of the
            // frame.
            obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public static List<GameObject> scene = new List<GameObject>();

        private List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity.
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public List<Component> GetComponents()
        {
            return components;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Clone()
        {
            GameObject clone = (GameObject)MemberwiseClone();
            clone.components = new List<Component>();
            foreach (Component component in components)
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.Reset();
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.Clone().transform.SetParent(clone.transform);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            // Matches direct children by exact name only; Unity's Find also takes a slash path
            // such as a/b.
            foreach (Transform child in children)
            {
                if (child.gameObject.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public void DetachChildren()
        {
            foreach (Transform child in children)
            {
                child.parentTransform = null;
            }
            children.Clear();
        }

        internal void Reset()
        {
            parentTransform = null;
            children = new List<Transform>();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Rect rect
        {
            get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); }
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        public static List<Coroutine> running = new List<Coroutine>();

        private IEnumerator routine;
        private float resumeTime;
        private int frame;

        public Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            // Coroutines are not tied to their behaviour here and keep running when its object is
            // deactivated or destroyed, unlike Unity, which stops them.
            running.Add(this);
        }

        // Resumes, on a frame after the one that last stepped them, the coroutines whose wait has passed in game time.
        public static void StepDue()
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.frame < Time.frameCount && coroutine.resumeTime <= Time.time)
                {
                    coroutine.Step();
                }
            }
        }

        internal void Step()
        {
            frame = Time.frameCount;
            if (!routine.MoveNext())
            {
                running.Remove(this);
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait == null ? Time.time : Time.time + wait.seconds;
        }
    }
}
