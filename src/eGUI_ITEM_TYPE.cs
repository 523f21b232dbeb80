/// <summary>
/// Names three kinds of GUI item: button, toggle and input field.
/// </summary>
public enum eGUI_ITEM_TYPE
{
	Button,
	Toggle,
	InputField,
}
