/// <summary>
/// A field attribute carrying a display label string, exposed through label.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class HowinInspectorLabel : System.Attribute
{
    public string label;

    public HowinInspectorLabel(string label)
    {
        this.label = label;
    }
}
