/// <summary>
/// Value type holding a sprite name and size, applied to sprites by NguiUtil.SetSprite.
/// </summary>
public struct SpriteInfo
{
    public string spriteName;
    public int width;
    public int height;

    public SpriteInfo(string spriteName, int width, int height)
    {
        this.spriteName = spriteName;
        this.width = width;
        this.height = height;
    }
}
