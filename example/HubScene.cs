public static class HubScene
{
    public static void Build()
    {
    }

    public static void Play()
    {
    }
}
