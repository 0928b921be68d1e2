/*
 * The sign text of an enum member, read by EnumExtension_.Sign.
 */
namespace System;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class AffirmAttribute : Attribute
{
    public AffirmAttribute(string affirmValue)
    {
        this.AffirmValue = affirmValue;
    }

    public string AffirmValue { get; }
}
