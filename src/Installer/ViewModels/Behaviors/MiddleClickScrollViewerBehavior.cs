/*
 * Adds middle-button auto-scrolling to a ScrollViewer. A middle press records an anchor point and
 * starts a fresh 100 ms timer for each axis whose scroll bar is visible. Mouse moves store the
 * anchor minus the pointer position and pick a direction cursor. Each timer tick shifts that
 * axis's offset by the stored amount on the UI dispatcher. Releasing the middle button disposes
 * both timers and clears the anchor and cursor. The mouse handlers are hooked in OnAttached and
 * unhooked in OnDetaching.
 */
using Installer.Models.Extensions;
using Microsoft.Xaml.Behaviors;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Timer = System.Timers.Timer;

namespace Installer.ViewModels.Behaviors
{
    public class MiddleClickScrollViewerBehavior : Behavior<ScrollViewer>, IDisposable
    {
        /// <summary>
        /// The getter creates a 100 ms timer on first read. The setter disposes the timer it
        /// replaces, so starting a new scroll stops the previous timer's ticks.
        /// </summary>
        private Timer HorizontalTimer
        {
            get => _horizontalTimer ??= new Timer()
            {
                Interval = 100
            };
            set
            {
                _horizontalTimer?.Dispose();
                _horizontalTimer = value;
            }
        }
        private Timer VerticalTimer
        {
            get => _verticalTimer ??= new Timer()
            {
                Interval = 100
            };
            set
            {
                _verticalTimer?.Dispose();
                _verticalTimer = value;
            }
        }

        private ScrollViewer? _scrollViewer;
        /// <summary>
        /// Null when no middle-button scroll is in progress; OnMouseMove does nothing while it is
        /// null.
        /// </summary>
        private Point? _anchorPoint;
        /// <summary>
        /// Anchor minus current pointer position, relative to the ScrollViewer. Every tick
        /// subtracts it from the scroll offset, so a pointer farther from the anchor scrolls
        /// faster.
        /// </summary>
        private Vector _anchorOffset;
        private Timer? _horizontalTimer;
        private Timer? _verticalTimer;
        private bool _disposedValue;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            _scrollViewer = AssociatedObject;
            AssociatedObject.MouseDown += OnMouseDown;
            AssociatedObject.MouseUp += OnMouseUp;
            AssociatedObject.MouseMove += OnMouseMove;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseDown -= OnMouseDown;
            AssociatedObject.MouseUp -= OnMouseUp;
            AssociatedObject.MouseMove -= OnMouseMove;
            _scrollViewer = null;
            base.OnDetaching();
        }

        protected void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e == null || _scrollViewer == null)
            {
                return;
            }

            // Only a middle press scrolls; it starts from a new anchor with no offset yet.
            if (e.MouseDevice.MiddleButton != MouseButtonState.Pressed)
            {
                return;
            }
            // The offset is reset so that ticks arriving before the first mouse move scroll by
            // zero.
            _anchorPoint = e.MouseDevice.GetPosition(_scrollViewer);
            _anchorOffset = default;
            if (_scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
            {
                // Assigning through the property disposes any timer left from an earlier press
                // before the new one is hooked.
                HorizontalTimer = new Timer()
                {
                    Interval = 100
                };
                HorizontalTimer.Elapsed += ScrollTickX;
                // Enabled starts raising Elapsed every 100 ms on a thread-pool thread, not the UI
                // thread.
                HorizontalTimer.Enabled = true;
            }
            if (_scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                VerticalTimer = new Timer()
                {
                    Interval = 100
                };
                VerticalTimer.Elapsed += ScrollTickY;
                VerticalTimer.Enabled = true;
            }
        }

        protected void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Scrolling ends only on a release event in which the middle button is up.
            if (e != null && e.MouseDevice.MiddleButton == MouseButtonState.Released)
            {
                _horizontalTimer?.Dispose();
                _verticalTimer?.Dispose();
                if (_scrollViewer != null)
                {
                    _anchorPoint = null;
                    _scrollViewer.Cursor = null;
                }
            }
        }

        protected void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e == null || _scrollViewer == null || _anchorPoint == null)
            {
                return;
            }

            // Example: anchor (200,150) and pointer (260,120) give an offset of (-60,30). X is
            // negative, so the cursor becomes ScrollE; Y is positive, so it becomes ScrollN.
            _anchorOffset = _anchorPoint.Value - e.MouseDevice.GetPosition(_scrollViewer);

            if (_horizontalTimer != null)
            {
                if (_anchorOffset.X > 0)
                {
                    _scrollViewer.Cursor = Cursors.ScrollW;
                }
                else if (_anchorOffset.X < 0)
                {
                    _scrollViewer.Cursor = Cursors.ScrollE;
                }
            }

            if (_verticalTimer != null)
            {
                // The vertical checks run after the horizontal ones. When both axes scroll, the
                // vertical cursor replaces the horizontal one.
                if (_anchorOffset.Y > 0)
                {
                    _scrollViewer.Cursor = Cursors.ScrollN;
                }
                if (_anchorOffset.Y < 0)
                {
                    _scrollViewer.Cursor = Cursors.ScrollS;
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposedValue)
            {
                return;
            }

            // Only managed timers are held, so nothing is released on the finalizer path.
            if (disposing)
            {
                // Dispose managed state.
                HorizontalTimer?.Dispose();
                VerticalTimer?.Dispose();
            }

            _disposedValue = true;
        }

        /// <summary>
        /// Elapsed fires off the UI thread, so the scroll is marshalled through the application's
        /// dispatcher. Without a current Application the tick does nothing.
        /// </summary>
        private void ScrollTickX(object? sender, ElapsedEventArgs e)
        {
            var application = Application.Current;

            if (application == null)
            {
                return;
            }

            // Example: HorizontalOffset 300 and offset X -60 give 360, so the view moves 60 units
            // right every 100 ms, or 600 per second.
            application.Dispatcher.InvokeIfRequired(() => _scrollViewer?.ScrollToHorizontalOffset(_scrollViewer.HorizontalOffset - _anchorOffset.X));
        }

        private void ScrollTickY(object? sender, ElapsedEventArgs e)
        {
            var application = Application.Current;

            if (application == null)
            {
                return;
            }

            // Example: VerticalOffset 500 and offset Y 30 give 470, so the view moves up 30 units
            // per tick.
            application.Dispatcher.InvokeIfRequired(() => _scrollViewer?.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - _anchorOffset.Y));
        }
    }
}
