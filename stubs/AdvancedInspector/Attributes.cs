// Stand-in for the AdvancedInspector asset's inspector attributes; they carry no behaviour.
using System;

namespace AdvancedInspector
{
    public class ReadOnlyAttribute : Attribute
    {
    }

    public class InspectAttribute : Attribute
    {
    }

    public class DescriptorAttribute : Attribute
    {
        public string Name;
    }

    public class GroupAttribute : Attribute
    {
        public GroupAttribute(string name)
        {
        }
    }
}
