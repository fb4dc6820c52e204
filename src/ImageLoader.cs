/*
 * Loads an image from a path under GameConfig.DATA_PATH into the attached UITexture, either on
 * Start when isStartMode is set or through UpdateImage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine;
using UnityEngine;

public class ImageLoader : MonoBehaviour
{
    #region FiledStateIncize

    private UITexture _uiTexture;
    private int _width;
    private int _height;

    public bool isStartMode = false;
	public string path;

    #endregion

    void Start ()
    {
	    if (isStartMode)
        {
			UpdateImage(path);
		}
	}

    void Awake()
    {
        _uiTexture = GetComponent<UITexture>();
        _width = _uiTexture.width;
        _height = _uiTexture.height;
    }

    public void UpdateImage(string path)
    {     
        StartCoroutine(_LoadImage(GameConfig.DATA_PATH+path));
	}

    IEnumerator _LoadImage(string path)
    {

		JZLog.Log(path);

        WWW www = new WWW(path);	

        yield return www;

        if (www.error != null)
        {
            // Throwing ends the coroutine, so the previous texture and size stay unchanged.
            throw new Exception("WWW download error: " + www.error);
        }


		if(_uiTexture.mainTexture != null)
		{
			DestroyImmediate(_uiTexture.mainTexture, true);

		}

		_uiTexture.mainTexture = www.texture;

        // Restores the size read in Awake, so the widget keeps its original dimensions whatever
        // the image size.
        _uiTexture.width = _width;
        _uiTexture.height = _height;

		www.Dispose();
    }
}
