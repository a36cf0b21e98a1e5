// Stand-in for NGUI's UISpriteData (NGUI plug-in): one sprite's place and size in an atlas.
using System;

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x = 0;
    public int y = 0;
    public int width = 0;
    public int height = 0;
}
