// Stand-in for Unity's UI (UnityEngine.UI): Image, Text and Button as the game and the host use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;

        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        /// <summary>
        /// The prefab's persistent onClick, "Type.Method" or "Type.Method:arg", on a component of
        /// the same prefab.
        /// </summary>
        string call;
        ButtonClickedEvent click;

        public ButtonClickedEvent onClick => click ??= new ButtonClickedEvent(this);

        public class ButtonClickedEvent
        {
            Button owner;
            List<Action> listeners = new List<Action>();

            internal ButtonClickedEvent(Button owner)
            {
                this.owner = owner;
            }

            public void AddListener(Action listener)
            {
                listeners.Add(listener);
            }

            public void RemoveListener(Action listener)
            {
                listeners.Remove(listener);
            }

            /// <summary>
            /// A tap: the added listeners, then the persistent call, whose component is looked up
            /// from the button outwards now.
            /// </summary>
            public void Invoke()
            {
                listeners.ToList().ForEach(listener => listener());
                if (owner.call == null)
                {
                    return;
                }
                string[] target = owner.call.Split(':', 2), method = target[0].Split('.');
                for (Transform node = owner.transform; node != null; node = node.parent)
                {
                    Component component = node.GetComponentsInChildren<Component>(true).FirstOrDefault(c => c.GetType().Name == method[0]);
                    if (component != null)
                    {
                        component.GetType().GetMethod(method[1]).Invoke(component, target.Skip(1).ToArray());
                        return;
                    }
                }
            }
        }
    }
}
