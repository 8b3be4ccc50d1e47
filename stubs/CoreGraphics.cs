// Stand-in for iOS's CoreGraphics: only what OrientationIssues calls.
namespace CoreGraphics
{
    public record struct CGPoint(double X, double Y)
    {
        public static readonly CGPoint Empty = new CGPoint(0, 0);
    }

    public record struct CGSize(double Width, double Height);

    public record struct CGRect(double X, double Y, double Width, double Height)
    {
        public CGRect(CGPoint location, CGSize size) : this(location.X, location.Y, size.Width, size.Height)
        {
        }
    }
}
