/// <summary>
/// Copies a SpriteInfo's name, width and height onto an NGUI sprite.
/// </summary>
public static class NguiUtil
{
    public static void SetSprite(UISprite sprite, SpriteInfo info)
    {
        sprite.spriteName = info.spriteName;
        sprite.width = info.width;
        sprite.height = info.height;
    }
}
