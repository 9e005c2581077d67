/*
 * Stand-in for the Revit API's Autodesk.Revit.Attributes namespace, which comes only with Revit: the
 * attributes and values that the add-ins put on their classes.
 */
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic }

    public enum RegenerationOption { Manual }

    public enum JournalingMode { NoCommandData }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { }
    }
}
