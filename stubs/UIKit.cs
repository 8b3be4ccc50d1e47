// Stand-in for iOS's UIKit: only what OrientationIssues calls, and a device played on the console
// (UIApplication.Main) in place of the phone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoreGraphics;
using Foundation;

namespace UIKit
{
    public enum UIControlState
    {
        Normal
    }

    public enum UIBarStyle
    {
        Default,
        Black
    }

    [Flags]
    public enum UIInterfaceOrientationMask
    {
        Portrait = 2,
        Landscape = 24
    }

    public class UIColor
    {
        public static readonly UIColor White = new UIColor();
    }

    public class UIScreen
    {
        public static UIScreen MainScreen { get; } = new UIScreen();

        public CGRect Bounds { get; internal set; }
    }

    public class UIView
    {
        public UIView(CGRect frame)
        {
            Frame = frame;
        }

        public CGRect Frame { get; set; }

        public CGPoint Center
        {
            get { return new CGPoint(Frame.X + Frame.Width / 2, Frame.Y + Frame.Height / 2); }
            set { Frame = Frame with { X = value.X - Frame.Width / 2, Y = value.Y - Frame.Height / 2 }; }
        }

        public bool Hidden { get; set; }

        internal List<UIView> Subviews { get; } = new List<UIView>();

        public void AddSubview(UIView view)
        {
            // This stub appends the view even if it is already here or under another view. UIKit
            // instead moves the view to its new superview and never lists it twice.
            Subviews.Add(view);
        }
    }

    public class UILabel : UIView
    {
        public UILabel(CGRect frame) : base(frame)
        {
        }

        public string Text { get; set; }

        public UIColor TextColor { get; set; }
    }

    public class UIButton : UIView
    {
        public UIButton(CGRect frame) : base(frame)
        {
        }

        internal string Title { get; private set; }

        public event EventHandler TouchUpInside;

        /// <summary>
        /// The state argument is ignored, so one title serves every state. UIKit keeps a separate
        /// title per control state.
        /// </summary>
        public void SetTitle(string title, UIControlState forState)
        {
            Title = title;
        }

        internal void Tap()
        {
            TouchUpInside?.Invoke(this, EventArgs.Empty);
        }
    }

    public class UINavigationBar : UIView
    {
        public UINavigationBar() : base(default)
        {
        }

        public UIBarStyle BarStyle { get; set; }
    }

    public class UIWindow : UIView
    {
        public UIWindow(CGRect frame) : base(frame)
        {
        }

        public UIViewController RootViewController { get; set; }

        public void MakeKeyAndVisible()
        {
            // This stub only records the window for UIApplication.Main to read. UIKit also puts
            // the window on screen.
            UIApplication.KeyWindow = this;
        }
    }

    public class UIViewController
    {
        UIView _view;

        /// <summary>
        /// Made on first use at the screen's bounds, then ViewDidLoad is called.
        /// </summary>
        public UIView View
        {
            get
            {
                if (_view == null)
                {
                    _view = new UIView(UIScreen.MainScreen.Bounds);
                    ViewDidLoad();
                }
                return _view;
            }
        }

        public UINavigationController NavigationController { get; internal set; }

        public virtual void ViewDidLoad()
        {
        }

        public virtual UIInterfaceOrientationMask GetSupportedInterfaceOrientations()
        {
            return UIInterfaceOrientationMask.Portrait | UIInterfaceOrientationMask.Landscape;
        }
    }

    public class UINavigationController : UIViewController
    {
        internal readonly List<UIViewController> ViewControllers = new List<UIViewController>();

        public UINavigationController()
        {
        }

        public UINavigationController(UIViewController rootViewController)
        {
            PushViewController(rootViewController, false);
        }

        public UINavigationBar NavigationBar { get; } = new UINavigationBar();

        public UIViewController TopViewController
        {
            get { return ViewControllers.LastOrDefault(); }
        }

        public void PushViewController(UIViewController viewController, bool animated)
        {
            // Nothing checks for repeats, so pushing a controller already on the stack adds it a
            // second time. UIKit throws on that instead.
            viewController.NavigationController = this;
            ViewControllers.Add(viewController);
        }

        /// <summary>
        /// Removes the top controller and returns it; the root is never popped.
        /// </summary>
        public UIViewController PopViewController(bool animated)
        {
            if (ViewControllers.Count < 2)
            {
                return null;
            }
            var top = TopViewController;
            ViewControllers.RemoveAt(ViewControllers.Count - 1);
            top.NavigationController = null;
            return top;
        }

        public UIViewController[] PopToRootViewController(bool animated)
        {
            var popped = new List<UIViewController>();
            while (ViewControllers.Count > 1)
            {
                popped.Insert(0, PopViewController(animated));
            }
            return popped.ToArray();
        }
    }

    public class UIApplicationDelegate
    {
        public virtual UIWindow Window { get; set; }

        public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            return false;
        }

        public virtual void OnResignActivation(UIApplication application)
        {
        }

        public virtual void DidEnterBackground(UIApplication application)
        {
        }

        public virtual void WillEnterForeground(UIApplication application)
        {
        }

        public virtual void OnActivated(UIApplication application)
        {
        }

        public virtual void WillTerminate(UIApplication application)
        {
        }
    }

    public class UIApplication
    {
        internal static UIWindow KeyWindow;

        static readonly CGRect PortraitBounds = new CGRect(0, 0, 320, 568);
        static readonly CGRect LandscapeBounds = new CGRect(0, 0, 568, 320);

        /// <summary>
        /// Launches the delegate registered as delegateClassName, then plays the device: prints the
        /// screen, and again after each line of standard input until it ends.
        /// </summary>
        public static void Main(string[] args, string principalClassName, string delegateClassName)
        {
            // UIKit finds the delegate class by its registered Objective-C name. This stub instead
            // scans loaded assemblies that reference it for a UIApplicationDelegate subclass whose
            // Register name matches, and Single throws when none or several match.
            var uiKit = typeof(UIApplication).Assembly.GetName().Name;
            var delegateType = AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => assembly.GetReferencedAssemblies().Any(name => name.Name == uiKit))
                .SelectMany(assembly => assembly.GetTypes())
                .Single(type => type.IsSubclassOf(typeof(UIApplicationDelegate))
                    && type.GetCustomAttribute<RegisterAttribute>()?.Name == delegateClassName);
            var appDelegate = (UIApplicationDelegate)Activator.CreateInstance(delegateType);
            var deviceLandscape = false;
            KeyWindow = null;
            UIScreen.MainScreen.Bounds = PortraitBounds;
            appDelegate.FinishedLaunching(new UIApplication(), null);
            // Throws unless FinishedLaunching made a window key with a UINavigationController at
            // its root. KeyWindow was cleared above, so a window from an earlier run cannot stand
            // in. UIKit has no such requirement, and its Main never returns.
            var navigationController = (UINavigationController)KeyWindow.RootViewController;
            // The first pass, with an empty line, shows the launched screen.
            for (var line = ""; line != null; line = Console.ReadLine())
            {
                var command = line.Trim();
                if (command.StartsWith("tap "))
                {
                    var title = command.Substring(4);
                    var button = navigationController.TopViewController.View.Subviews.OfType<UIButton>()
                        .FirstOrDefault(candidate => candidate.Title == title);
                    if (button == null)
                    {
                        Console.WriteLine($"no button \"{title}\" on screen");
                    }
                    else
                    {
                        button.Tap();
                    }
                }
                else if (command == "rotate portrait" || command == "rotate landscape")
                {
                    deviceLandscape = command == "rotate landscape";
                }
                else if (command != "")
                {
                    Console.WriteLine("commands: tap TITLE, rotate portrait, rotate landscape");
                }
                Show(navigationController, deviceLandscape);
            }
        }

        /// <summary>
        /// Loads the top screen's view, turns the interface to the device where the root
        /// controller's mask allows it, and prints the screen.
        /// </summary>
        static void Show(UINavigationController navigationController, bool deviceLandscape)
        {
            var subviews = navigationController.TopViewController.View.Subviews;
            var deviceMask = deviceLandscape ? UIInterfaceOrientationMask.Landscape : UIInterfaceOrientationMask.Portrait;
            var allowed = (navigationController.GetSupportedInterfaceOrientations() & deviceMask) != 0;
            var landscape = allowed ? deviceLandscape : !deviceLandscape;
            var bounds = landscape ? LandscapeBounds : PortraitBounds;
            UIScreen.MainScreen.Bounds = bounds;
            Console.WriteLine(FormattableString.Invariant($"{(landscape ? "landscape" : "portrait")} {bounds.Width}x{bounds.Height}"));
            Console.WriteLine("navigation bar {0}, stack: {1}", navigationController.NavigationBar.Hidden ? "hidden" : "shown",
                string.Join(" > ", navigationController.ViewControllers.Select(controller => controller.GetType().Name)));
            foreach (var view in subviews)
            {
                var name = view is UILabel label ? $"label \"{label.Text}\"" : $"button \"{((UIButton)view).Title}\"";
                var frame = view.Frame;
                Console.WriteLine(FormattableString.Invariant($"  {name} ({frame.X}, {frame.Y}, {frame.Width}, {frame.Height})"));
            }
            Console.WriteLine();
        }
    }
}
