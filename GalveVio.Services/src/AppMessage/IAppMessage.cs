using System;
using System.Collections.Generic;

namespace GalveVio.Services.AppMessage
{
    public enum AppMessageStyle
    {
        Ok, // display an alert with single Ok button
        OkCancel,  // display an alert with two buttons, Ok and Cancel
        OkCancelTextInput,    // display an alert with two buttons, Ok and Cancel and a text input field
        /// <summary>
        /// Uses the delay argument of Show; other styles leave it at 0.
        /// </summary>
        Temporary   // display a temporary alert for the delay specified
    }

    /// <summary>
    /// Callbacks list order matters: index 0 is Ok and index 1 is Cancel.
    /// </summary>
    public interface IAppMessage<T>
    {
        /// <summary>
        /// Es importante que la prioridad del callback 1 sea el de OK y que la del callback 2 sea el de Cancel
        /// </summary>
        void Show(T currentView, AppMessageStyle style, string message, List<EventHandler> callbacks, int delay = 0);
        /// <summary>
        /// Returns the text typed in an OkCancelTextInput alert, so call it from the Ok callback.
        /// </summary>
        string GetInputText();
    }
}
