// Stand-in for NGUI's NGUIText (NGUI plug-in): the text settings shared by labels (alignment).
public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}
