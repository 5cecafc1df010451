public static class GrabScene
{
    public static void Build()
    {
    }

    public static void Play()
    {
    }
}
