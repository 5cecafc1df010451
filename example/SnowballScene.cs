public static class SnowballScene
{
    public static void Build()
    {
    }

    public static void Play()
    {
    }
}
