using System;

/// <summary>
/// Shows a field in the inspector without letting it be edited. The editor's drawer for it is not part of this
/// build.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class NonEditAttribute : Attribute
{
}
