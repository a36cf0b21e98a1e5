// Stand-in for NGUI's UISlider (NGUI plug-in): a progress bar the user drags.
public class UISlider : UIProgressBar
{
}
