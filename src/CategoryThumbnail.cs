using UnityEngine;

/// <summary>
/// A category in the overview; a click opens it.
/// </summary>
public class CategoryThumbnail : MonoBehaviour
{
    private string categoryName;

    public string CategoryName
    {
        set { categoryName = value; }
    }

    public void OnClick()
    {
        InitColoringpageIndex.instance.OpenCategory(categoryName);
    }
}
