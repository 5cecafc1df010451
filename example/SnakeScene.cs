public static class SnakeScene
{
    public static void Build()
    {
    }

    public static void Play()
    {
    }
}
