/*
 * Drives the app through the console device of UIApplication.Main and checks the screens it
 * prints. Run swaps standard input and output for in-memory ones and invokes the app's non-public
 * static Main by reflection. It then splits the output into screens: the launch screen first, then
 * one per script line.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace OrientationIssues.Tests
{
    // One class, since every test runs the program on the shared console.
    public class JobTests
    {
        /// <summary>
        /// The first tap pushes B and the second pushes C, so this script alone prints three
        /// screens.
        /// </summary>
        const string ToC = "tap Go To ViewControllerB\ntap Go To ViewControllerC\n";

        /// <summary>
        /// Runs the program's own start on the script and returns the screens it printed.
        /// </summary>
        static string[] Run(string script)
        {
            var output = new StringWriter();
            Console.SetIn(new StringReader(script));
            Console.SetOut(output);
            typeof(Application).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new string[0] });
            // Show ends each screen with an empty WriteLine, which makes the blank line split on
            // here. The empty tail after the last screen is dropped by RemoveEmptyEntries.
            return output.ToString().Split("\n\n", StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void LaunchShowsScreenAInPortraitWithTheBarHidden()
        {
            // With an empty script the loop runs only its first pass, so the launch screen is the
            // only one printed.
            Assert.Equal(new[]
            {
                "portrait 320x568\nnavigation bar hidden, stack: ViewControllerA\n"
                + "  label \"ViewControllerA - Portrait Only\" (20, 80, 280, 21)\n"
                + "  button \"Go To ViewControllerB\" (60, 221.5, 200, 25)"
            }, Run(""));
        }

        [Fact]
        public void ForwardButtonsPushBThenC()
        {
            var screens = Run(ToC);

            Assert.Equal(3, screens.Length);
            Assert.Contains("stack: ViewControllerA > ViewControllerB\n  label \"ViewControllerB - Portrait Only\"", screens[1]);
            Assert.Contains("stack: ViewControllerA > ViewControllerB > ViewControllerC\n"
                + "  label \"ViewControllerC - Portrait / Landscape\"", screens[2]);
        }

        [Fact]
        public void BackFromCPopsToBOrToTheRoot()
        {
            // Six screens in order: launch, B, C, back to B, C again, then the root. So index 3
            // follows Back and index 5 follows Root.
            var screens = Run(ToC + "tap Go To ViewControllerB (Back)\ntap Go To ViewControllerC\ntap Go To ViewControllerA (Root)\n");

            Assert.Equal(6, screens.Length);
            Assert.Contains("stack: ViewControllerA > ViewControllerB\n  label \"ViewControllerB - Portrait Only\"", screens[3]);
            Assert.Contains("stack: ViewControllerA\n  label \"ViewControllerA - Portrait Only\"", screens[5]);
        }

        [Fact]
        public void OnlyCTurnsToLandscapeAndLeavingItReturnsToPortrait()
        {
            // The device is landscape from the first line on. The asserts expect A and B in
            // portrait, C in landscape, and B in portrait again after Back.
            var screens = Run("rotate landscape\n" + ToC + "tap Go To ViewControllerB (Back)\n");

            Assert.Equal(5, screens.Length);
            Assert.StartsWith("portrait 320x568\nnavigation bar hidden, stack: ViewControllerA\n", screens[1]);
            Assert.StartsWith("portrait 320x568\nnavigation bar hidden, stack: ViewControllerA > ViewControllerB\n", screens[2]);
            Assert.StartsWith("landscape 568x320\nnavigation bar hidden, stack: ViewControllerA > ViewControllerB > ViewControllerC\n", screens[3]);
            Assert.StartsWith("portrait 320x568\nnavigation bar hidden, stack: ViewControllerA > ViewControllerB\n", screens[4]);
        }
    }
}
