public static class JoystickScene
{
    public static void Build()
    {
    }

    public static void Play()
    {
    }
}
