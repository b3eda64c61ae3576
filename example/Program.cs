// The host's part, what the Unity player does; level 0 and the input loop come later.
public static class Program
{
	public static void Main(string[] args) { }
}
