// Stand-in for the eeGames widget manager: a widget registers under its name when it wakes; Push
// shows it and Pop hides it. There are no transitions.
using System.Collections.Generic;
using UnityEngine;

namespace eeGames.Widget
{
    public class Widget : MonoBehaviour
    {
        public string WidgetName;

        void Awake()
        {
            WidgetManager.Instance.widgets[WidgetName] = this;
        }
    }

    public class WidgetManager
    {
        public static WidgetManager Instance { get; } = new WidgetManager();
        internal Dictionary<string, Widget> widgets = new Dictionary<string, Widget>();

        // The four flags are the manager's display options; the stand-in only shows the widget.
        public void Push(string widgetName, bool option1, bool option2, bool option3, bool option4)
        {
            GetWidget(widgetName)?.gameObject.SetActive(true);
        }

        public void Pop(string widgetName, bool animate)
        {
            GetWidget(widgetName)?.gameObject.SetActive(false);
        }

        public Widget GetWidget(string widgetName)
        {
            return widgets.TryGetValue(widgetName, out Widget w) ? w : null;
        }
    }
}
