using System;
using Foundation;
using UIKit;
namespace OrientationIssues
{
    public class Application
    {
        // This is the main entry point of the application.
        static void Main(string[] args)
        {
            // if you want to use a different Application Delegate class from "AppDelegate"
            // you can specify it here.
            UIApplication.Main(args, null, "AppDelegate");
        }
    }

    [Register("AppDelegate")]
    public class AppDelegate : UIApplicationDelegate
    {
        // class-level declarations
        UIWindow _window;

        public override UIWindow Window
        {
            get { return _window; }
            set { _window = value; }
        }

        public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            // create a new window instance based on the screen size
            Window = new UIWindow(UIScreen.MainScreen.Bounds);

            // The screen shown first and kept at the bottom of the stack; popping to the root
            // always returns here.
            var rootViewController = new ViewControllerA();
            var navController = new MyUINavigationController(rootViewController);
			// With the bar hidden, the on-screen buttons are the only way back; the bar style has
			// no visible effect while the bar stays hidden.
			navController.NavigationBar.Hidden = true;
			navController.NavigationBar.BarStyle = UIBarStyle.Black;
			Window.RootViewController = navController;

            // make the window visible
            Window.MakeKeyAndVisible();

            return true;
        }

        public override void OnResignActivation(UIApplication application)
        {
            // Invoked when the application is about to move from active to inactive state.
            // This can occur for certain types of temporary interruptions (such as an incoming phone call or SMS message) 
            // or when the user quits the application and it begins the transition to the background state.
            // Games should use this method to pause the game.
        }

        public override void DidEnterBackground(UIApplication application)
        {
            // Use this method to release shared resources, save user data, invalidate timers and store the application state.
            // If your application supports background exection this method is called instead of WillTerminate when the user quits.
        }

        public override void WillEnterForeground(UIApplication application)
        {
            // Called as part of the transiton from background to active state.
            // Here you can undo many of the changes made on entering the background.
        }

        public override void OnActivated(UIApplication application)
        {
            // Restart any tasks that were paused (or not yet started) while the application was inactive. 
            // If the application was previously in the background, optionally refresh the user interface.
        }

        public override void WillTerminate(UIApplication application)
        {
            // Called when the application is about to terminate. Save data, if needed. 
        }
    }

    public class ViewControllerA : UIViewController
    {
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Main View
            UILabel topLabel = new UILabel(new CoreGraphics.CGRect(20, 80, 280, 21))
            {
                Text = "ViewControllerA - Portrait Only",
				TextColor = UIColor.White,

            };
            View.AddSubview(topLabel);

            UIButton goToViewControllerBButton = new UIButton(new CoreGraphics.CGRect(CoreGraphics.CGPoint.Empty, new CoreGraphics.CGSize(200, 25)));
            goToViewControllerBButton.SetTitle("Go To ViewControllerB", UIControlState.Normal);
            // Centering depends on View's bounds when the view loads, so the button does not
            // recenter after a rotation.
            goToViewControllerBButton.Center = new CoreGraphics.CGPoint(View.Center.X, View.Center.Y - 50);
            View.AddSubview(goToViewControllerBButton);
	        goToViewControllerBButton.TouchUpInside += (sender, e) =>
	        {
				// NavigationController is set only while this screen is on a navigation stack;
				// each tap pushes a new ViewControllerB.
				NavigationController.PushViewController(new ViewControllerB(), true);
	        };
        }

        /// <summary>
        /// Portrait only; MyUINavigationController passes this on while this screen is on top.
        /// </summary>
        public override UIInterfaceOrientationMask GetSupportedInterfaceOrientations()
        {
            return UIInterfaceOrientationMask.Portrait;
        }
    }


	public class MyUINavigationController : UINavigationController
	{
		public MyUINavigationController()
		{
		}

		public MyUINavigationController(UIViewController viewController) : base(viewController)
		{
		}

		/// <summary>
		/// UIKit asks the window's root controller, this container, for the allowed orientations;
		/// returning the top screen's mask lets each pushed screen decide for itself. Without this
		/// override the container's own mask applies, so ViewControllerC could not rotate, or the
		/// portrait screens could.
		/// </summary>
		public override UIInterfaceOrientationMask GetSupportedInterfaceOrientations()
		{
			// TopViewController is never null here because this class is only built with a root
			// screen; the parameterless constructor leaves the stack empty, and this call would
			// then fail.
			return TopViewController.GetSupportedInterfaceOrientations();
		}
	}

	public class ViewControllerB : UIViewController
	{
		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			UILabel topLabel = new UILabel(new CoreGraphics.CGRect(20, 80, 280, 21))
			{
				Text = "ViewControllerB - Portrait Only",
				TextColor = UIColor.White,

			};
			View.AddSubview(topLabel);

			UIButton goToViewControllerCButton = new UIButton(new CoreGraphics.CGRect(CoreGraphics.CGPoint.Empty, new CoreGraphics.CGSize(200, 25)));
			goToViewControllerCButton.SetTitle("Go To ViewControllerC", UIControlState.Normal);
			goToViewControllerCButton.Center = new CoreGraphics.CGPoint(View.Center.X, View.Center.Y - 50);
			View.AddSubview(goToViewControllerCButton);
			goToViewControllerCButton.TouchUpInside += (sender, e) =>
			{
				// Each tap pushes a new ViewControllerC, so repeated taps stack more copies.
				NavigationController.PushViewController(new ViewControllerC(), true);
			};
		}

		/// <summary>
		/// Portrait only, matching ViewControllerA, so moving between A and B never rotates.
		/// </summary>
		public override UIInterfaceOrientationMask GetSupportedInterfaceOrientations()
		{
			return UIInterfaceOrientationMask.Portrait;
		}
	}

	public class ViewControllerC : UIViewController
	{
		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			UILabel topLabel = new UILabel(new CoreGraphics.CGRect(20, 80, 280, 21))
			{
				Text = "ViewControllerC - Portrait / Landscape",
				TextColor = UIColor.White,

			};
			View.AddSubview(topLabel);

			UIButton goToViewControllerAButton = new UIButton(new CoreGraphics.CGRect(CoreGraphics.CGPoint.Empty, new CoreGraphics.CGSize(250, 25)));
			goToViewControllerAButton.SetTitle("Go To ViewControllerA (Root)", UIControlState.Normal);
			goToViewControllerAButton.Center = new CoreGraphics.CGPoint(View.Center.X, View.Center.Y - 50);
			View.AddSubview(goToViewControllerAButton);

			UIButton goToViewControllerBButton = new UIButton(new CoreGraphics.CGRect(CoreGraphics.CGPoint.Empty, new CoreGraphics.CGSize(250, 25)));
			goToViewControllerBButton.SetTitle("Go To ViewControllerB (Back)", UIControlState.Normal);
			// Placed 30 points below the root button, which is 25 high, leaving a 5-point gap.
			goToViewControllerBButton.Center = new CoreGraphics.CGPoint(goToViewControllerAButton.Center.X, goToViewControllerAButton.Center.Y + 30);
			View.AddSubview(goToViewControllerBButton);

			goToViewControllerAButton.TouchUpInside += (sender, e) =>
			{
				// Drops both B and C, leaving only the root screen, whose portrait-only mask then
				// applies.
				NavigationController.PopToRootViewController(true);
			};

			goToViewControllerBButton.TouchUpInside += (sender, e) =>
			{
				// Removes only C, so B becomes the top screen and its portrait-only mask takes
				// effect.
				NavigationController.PopViewController(true);
			};
		}

		public override UIInterfaceOrientationMask GetSupportedInterfaceOrientations()
		{
			// The only mask that includes landscape, so only this screen can turn sideways.
			// Popping back to A or B from landscape makes the system return to portrait, since
			// their masks exclude landscape.
			return UIInterfaceOrientationMask.Landscape | UIInterfaceOrientationMask.Portrait;
		}
	}
}
