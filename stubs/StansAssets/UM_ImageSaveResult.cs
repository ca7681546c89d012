// Stand-in for Stan's Assets Ultimate Mobile UM_ImageSaveResult: the outcome of a gallery save.
public class UM_ImageSaveResult
{
    public bool IsSucceeded { get; private set; }

    public UM_ImageSaveResult(bool succeeded)
    {
        IsSucceeded = succeeded;
    }
}
