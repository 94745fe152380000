/*
 * A gesture button that shows a workshop level preview with owner and title labels and an endless
 * random "blick" animation. The constructor collects the labels and animators, starts one blick,
 * and shows a preview texture cached on WorkshopFeaturedController if one exists. LoadImage
 * fetches a preview through WebImageLoader, falling back to the daily item's preview path. Both
 * paths end in SetWebImage, which caches the texture, copies the sprite onto the normal and over
 * clips, and destroys the temporary image.
 */
using App.Core.ButtonsManager;
using App.Core.ImageManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using System;
using UnityEngine;
using System.Collections.Generic;

public class GestureDeveloperChoiceButton : GestureButton
{
    #region references

    private tk2dTextMesh _ownerLabel;

    private tk2dTextMesh _titleLabel;
    private GameObject _levelPreview;
    private tk2dSprite _webImage;
    private GameObject _imageWebGO;


    private GameObject _blickContainer;
    private List<tk2dSpriteAnimator> _blicksList = new List<tk2dSpriteAnimator>();
    private TaskExecutor taskManager = new TaskExecutor();

    #endregion references

    #region constructor

    public GestureDeveloperChoiceButton(
        GameObject clip, Action onClick, Action onStart = null,
        Action onCancel = null, Action onMouseOut = null
        ) : base(clip, onClick, onStart, onCancel, onMouseOut)
    {
        _ownerLabel = GOManager.GetChildByName(clip, "OwnerLabel").GetComponent<tk2dTextMesh>();
        _titleLabel = GOManager.GetChildByName(clip, "TitleLabel").GetComponent<tk2dTextMesh>();
        _imageWebGO = GOManager.GetChildByName(clip, "ImageWeb"); 

        _blickContainer = GOManager.GetChildByName(clip, "BlickContainer");
        // GetComponentsInChildren skips inactive children by default, so only animators active at
        // construction join the blick list.
        tk2dSpriteAnimator[] blicks = _blickContainer.GetComponentsInChildren<tk2dSpriteAnimator>();

        _blicksList.AddRange(blicks);

        // All blicks are hidden first, so the one PlayBlicks turns on is the only one visible.
        BlicksShow(false);
        PlayBlicks();
        Active = true;

        LoadImageInstant(_imageWebGO);
    }

    #endregion constructor

    #region methods
    private void BlicksShow(bool state)
    {
        _blicksList.ForEach(e =>
        {
            e.gameObject.SetActive(state);
        });
    }

    private void PlayBlicks()
    {
        // Random.Range with ints excludes the maximum, so any index from 0 to Count-1 can be
        // picked. With an empty list, index 0 throws.
        tk2dSpriteAnimator anim = _blicksList[UnityEngine.Random.Range(0, _blicksList.Count)];
        anim.gameObject.SetActive(true);
        anim.Play();
        // Assigning the callback replaces any earlier one. Each finished blick hides itself and
        // starts another random one, so one blick plays at a time, without end.
        anim.AnimationCompleted = (a, b) =>
        {
            anim.gameObject.SetActive(false);
            PlayBlicks();
        };
    }

    public void SetOwnerLabel(string text)
    {
        // For example, "ann" becomes "BY \nANN" across two lines.
        _ownerLabel.text = "BY \n" + text.ToUpper();
    }

    private void SetTitle(string text)
    {
        _titleLabel.text = text;
    }

    public void LoadImage(string url)
    {
        WorkshopFeaturedController.Instance.IsPreviewWorkshop = false;
        // A null or empty url switches to the daily item's preview. The shared IsPreviewWorkshop
        // flag is set before loading because SetWebImage reads it to choose the scale.
        if (url == null || url == string.Empty)
        {
            url = WorkshopFeaturedController.GetDailyItem().itemPrewiewPath;
            WorkshopFeaturedController.Instance.IsPreviewWorkshop = true;
        }


        taskManager.AddInstantTask(new TaskAction(() =>
        {
            WebImageLoader.Load(_imageWebGO, url, CompleteLoadImage);
        }));

    }

    private void CompleteLoadImage()
    {
        // The loaded image is expected under ImageLoader/WebImage. If WebImage is missing,
        // _webImage keeps its earlier value.
        _levelPreview = GOManager.GetChildByName(_imageWebGO, "ImageLoader");
        GameObject goWebImage = GOManager.GetChildByName(_levelPreview, "WebImage");
        if (goWebImage != null)
            _webImage = goWebImage.GetComponent<tk2dSprite>();

        SetWebImage();
    }

    private void SetWebImage()
    {
        // The fallback preview is scaled to 0.05 by 0.09. A normal preview is scaled to 0.5 on
        // both axes.
        Vector3 previesScale = WorkshopFeaturedController.Instance.IsPreviewWorkshop ? new Vector3(0.05f, 0.09f, 0.5f) : new Vector3(0.5f, 0.5f, 0.5f);
        // Caching the texture lets buttons built later show it at once through LoadImageInstant.
        WorkshopFeaturedController.Instance.savePreviewTexture = _webImage.GetCurrentSpriteDef().material.mainTexture;
        _levelPreview.layer = _imageWebGO.layer;
        _webImage.gameObject.layer = _imageWebGO.layer;
        _webImage.SortingOrder = 1;
        _webImage.scale = previesScale;
        GOManager.SetZ(_webImage.gameObject, -0.1f);
        tk2dSprite clip = GetNormalClip().GetComponent<tk2dSprite>();
        // The normal and over clips each get the same material, collection, sprite id and scale.
        // ForceBuild then rebuilds each mesh with those settings.
        clip.GetCurrentSpriteDef().materialInst = _webImage.GetCurrentSpriteDef().material;
        clip.Collection = _webImage.Collection;
        clip.SetSprite(_webImage.spriteId);
        clip.scale = (previesScale);
        clip.ForceBuild();

        tk2dSprite clipOver = GetOverClip().GetComponentInChildren<tk2dSprite>();
        clipOver.GetCurrentSpriteDef().materialInst = _webImage.GetCurrentSpriteDef().material;
        clipOver.Collection = _webImage.Collection;
        clipOver.SetSprite(_webImage.spriteId);
        clipOver.scale = (previesScale);
        clipOver.ForceBuild();

        // Once its sprite has been copied, the temporary image is destroyed. The ImageLoader
        // container stays.
        UnityEngine.Object.Destroy(_webImage.gameObject);
    }

    private void LoadImageInstant(GameObject parent)
    {
        Texture savePreviewTexture = WorkshopFeaturedController.Instance.savePreviewTexture;
        // With no cached texture, the button keeps its default clip until LoadImage is called.
        if (savePreviewTexture == null)
            return;
        _levelPreview = new GameObject();
        _levelPreview.name = "ImageLoader";
        _levelPreview.transform.parent = _imageWebGO.transform;

        // The rect covers the whole texture, with the anchor at 0,0.
        Rect rect = new Rect(0, 0, savePreviewTexture.width, savePreviewTexture.height);
        Vector2 vector = new Vector2(0, 0);
        tk2dSpriteCollectionSize size = tk2dSpriteCollectionSize.ForTk2dCamera();
        GameObject image = tk2dSprite.CreateFromTexture(savePreviewTexture, size, rect, vector);
        image.name = "WebImage";
        image.transform.parent = _levelPreview.transform;
        image.transform.localPosition = new Vector3(0, 0, 0);
        image.transform.localScale = new Vector3(1, 1, 1);
        _webImage = image.GetComponent<tk2dSprite>();

        // The scale chosen here follows whatever IsPreviewWorkshop the last LoadImage set.
        SetWebImage();
    }
    #endregion methods
}
