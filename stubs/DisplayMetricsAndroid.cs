// Stand-in for the Android display metrics plug-in: the dots per inch of the screen, 0 when
// unknown (as here); a test may set them.
public static class DisplayMetricsAndroid
{
	public static float XDPI;
	public static float YDPI;
}
