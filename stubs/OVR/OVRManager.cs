// Stand-in for the Oculus utilities: the one member the scripts read. No headset here, so its
// health-and-safety warning is never on screen.
public class OVRManager
{
    public static bool isHSWDisplayed => false;
}
