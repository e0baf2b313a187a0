public class SigmaMode
{
    public static bool rm;
}
