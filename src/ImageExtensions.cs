using UnityEngine.UI;

public static class ImageExtensions
{
    /// <summary>
    /// Keeps the image's colour and sets its alpha.
    /// </summary>
    public static void SetTransparency(this Image image, float alpha)
    {
        var color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
