// Holds the language list that the Win and Lose screens hand on before loading scene 1
public class XmlEditor
{
	public static string[] language;
}
