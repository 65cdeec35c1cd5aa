/*
 * Sets the image path on an ImageItem from the localized key text whenever localization is
 * applied.
 */
using UnityEngine;
using System;

/// <summary>
/// 对于图片的国际化处理，只运用唯一的一种方法
/// 因为图片的大小问题，无论如何都这么做。
/// 1.这个必须挂到ImageItem的预制体，资源上。这样资源才会变过来。
/// UI组件本身都不需要这个，因为只有图片预制体与设计相关。比如字库需要依赖设计。
/// </summary>
[RequireComponent(typeof(ImageItem))]
public class LocalizationImage : LocalizeKeyTarget
{
	public ImageItem image; //ImageItem组件
	public bool isNativeSize = true;//是否因语言改变尺寸

	void Awake()
	{
		if (image == null)
		{
			image = GetComponent<ImageItem>();
		}
	}

    protected override void OnDoLocalizeHandle(string primaryText, string secondaryText)
    {
        // Underscores in the localized text become path separators; for example, "ui_title_logo"
        // becomes "ui/title/logo".
        image.SetPath(primaryText.Replace("_", "/"), isNativeSize);
    }
}
