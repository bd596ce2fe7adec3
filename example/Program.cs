// The start: does the engine's part for the game (filled by the managers-and-start issue).
public static class Program
{
    public static void Main(string[] args)
    {
    }
}
