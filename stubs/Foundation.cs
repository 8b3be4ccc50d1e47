// Stand-in for iOS's Foundation: only what OrientationIssues calls.
using System;

namespace Foundation
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class NSDictionary
    {
    }
}
