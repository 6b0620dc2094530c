/*
 * Holds the inspector settings for a menu like-button: an object to disable, a Facebook icon, and
 * one of two like actions from its nested enum.
 */
using Facebook;
using UnityEngine;

public class FBLikeButton : MenuButtonSWRVE
{
    public GameObject objectToDisable;
    public FaceBookIcon icon;
    public Actions action;

    private void Start()
    {
    }

    public override void OnTouch()
    {
    }

    private void OnProcessingFinish(bool succeed)
    {
    }

    public enum Actions
    {
        likeVelbeBex		 ,
        likeJalvaNix
    }
}
