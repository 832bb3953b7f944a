// Stand-in for the Odin inspector attributes, which only decorate Unity's inspector: the four that
// src/ uses, taking what they are given and doing nothing more.
namespace Sirenix.OdinInspector
{
    using System;

    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group) { }
    }

    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public class InfoBoxAttribute : Attribute
    {
        public string VisibleIf;

        public InfoBoxAttribute(string message) { }
    }

    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition, object optionalValue) { }
    }
}
