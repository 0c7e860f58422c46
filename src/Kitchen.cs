namespace OrientalNumber
{
    // Record.cs imports this class statically; nothing in it is called yet.
    public static class Kitchen
    {
    }
}
