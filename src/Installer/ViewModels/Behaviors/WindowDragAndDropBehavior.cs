/*
 * Lets the user move the window that holds the element by pressing the left button on it.
 * OnAttached finds the hosting Window and hooks the preview press to DragMove only if a window is
 * found. OnDetaching unhooks the press and forgets the window.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Input;

namespace Installer.ViewModels.Behaviors
{
    public class WindowDragAndDropBehavior : Behavior<FrameworkElement>
    {
        private Window? _window;

        protected override void OnAttached()
        {
            _window = Window.GetWindow(AssociatedObject);

            if (_window == null)
            {
                return;
            }

            AssociatedObject.PreviewMouseLeftButtonDown += AssociatedObject_MouseLeftButtonDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= AssociatedObject_MouseLeftButtonDown;
            _window = null;
        }

        private void AssociatedObject_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _window?.DragMove();
        }
    }
}
