/*
 * Static NGUI helpers working under Scene.Instance.uiLayer2D: finding panels, spawning pooled UI
 * objects and unit HUDs, and copying an atlas sprite into its own texture. They also set layers
 * recursively, style sprites and buttons, build [RRGGBB] colour-tagged strings and turn three
 * bytes into a colour. AddUnitHUD goes through UIInstantiate, so both need Pool and the scene
 * layer in place.
 */
using UnityEngine;
using System;

public static class UIUtil
{
    public static Color GrayColor = new Color(1f, 1f, 0);

    public static T GetPanel<T>() where T : Panel
    {
        // Returns the first T component found under the 2D UI layer, or null if there is none.
        return Scene.Instance.uiLayer2D.GetComponentInChildren<T>();
    }

    public static GameObject AddUnitHUD(string name, GameObject observeTarget, Transform anchor)
    {
        GameObject g = UIInstantiate(name);
        // The spawned object must have a UnitHUD component; otherwise GetComponent returns null
        // and these assignments throw.
        g.GetComponent<UnitHUD>().anchorTransform = anchor;
        g.GetComponent<UnitHUD>().observedTarget = observeTarget;

        return g;
    }

    public static GameObject UIInstantiate(string name)
    {
        GameObject go = Pool.Get(name, null);
        // Pool.Get supplies the object and NGUITools.AddChild places it under the 2D UI layer;
        // callers get the result of AddChild.
        return NGUITools.AddChild(Scene.Instance.uiLayer2D.gameObject, go, false);
    }

    public static Texture2D BuildTexture2DFromNGUI(UIAtlas atlas, string spriteName)
    {
        if (atlas == null || string.IsNullOrEmpty(spriteName) || atlas.texture == null)
        {
            return null;
        }

        UISpriteData sprite = atlas.GetSprite(spriteName);

        if (sprite == null)
        {
            return null;
        }

        Texture2D tex = atlas.texture as Texture2D;
        Texture2D output = new Texture2D(sprite.width, sprite.height);
        // Sprite y counts from the top while GetPixels counts rows from the bottom, hence the
        // flip: with a 512-high texture and a 64-high sprite at y 0, reading starts at row 448.
        // The atlas texture must be readable for GetPixels.
        output.SetPixels(tex.GetPixels(sprite.x, tex.height - sprite.y - sprite.height, sprite.width, sprite.height));
        output.Apply();
        return output;
    }

    public static void SetLayer(GameObject go, string layer, bool includeChildren)
    {
        SetLayer(go, LayerMask.NameToLayer(layer), includeChildren);
    }

    public static void SetLayer(GameObject go, int layer, bool includeChildren)
    {
        go.layer = layer;

        if (includeChildren)
        {
            foreach (Transform child in go.transform)
            {
                // Recurses depth first, so every descendant gets the layer and not just the direct
                // children.
                SetLayer(child.gameObject, layer, includeChildren);
            }
        }
    }

    public static void SetChipSprite(UISprite sprite, UISprite frame, string spriteName, int grade)
    {
        frame.spriteName = "frame_stone";
        frame.color = ItemManager.instance.GetEquipColor(grade);
        sprite.type = UISprite.Type.Filled;
        sprite.fillDirection = UISprite.FillDirection.Cornor91;
        // Draws the icon as a filled sprite at 0.42 fill in the Cornor91 direction, while the
        // frame is tinted by the grade colour.
        sprite.fillAmount = 0.42f;
        sprite.spriteName = spriteName;
    }

    public static void SetPlayerIconSprite(this UISprite sprite, string spriteName)
    {
        sprite.type = UISprite.Type.Filled;
        sprite.fillDirection = UISprite.FillDirection.Cornor1379;
        sprite.fillAmount = 0.6f;
        sprite.spriteName = spriteName;
    }

    /// <summary>
    /// 重播子粒子
    /// </summary>
    public static void PlayerChildParticle(GameObject parent)
    {
        ParticleSystem[] particles = parent.GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Stop();
            particles[i].time = 0f;
            particles[i].Play();
        }
    }

    public static void SetButtonSpriteName(UIButton btn, string name)
    {
        btn.normalSprite = name;
        btn.hoverSprite = name;
        btn.disabledSprite = name;
        btn.pressedSprite = name;

        if (btn.tweenTarget != null)
        {
            btn.tweenTarget.GetComponent<UISprite>().spriteName = name;
        }
    }

    public static void SetButtonColor(this UIButton btn, Color color)
    {
        btn.defaultColor = color;
        btn.pressed = color;
        btn.hover = color;
        btn.disabledColor = color;

        if (btn.tweenTarget != null)
        {
            btn.tweenTarget.GetComponent<UISprite>().color = color;
        }
    }

    /// <summary>
    /// 采用[FFFFFF]的色值编码
    /// </summary>
    public static string GetColorCode(Color color, string context)
    {
        // Each channel is scaled with CeilToInt, so 0.5 becomes 128 (127.5 rounded up). Alpha is
        // converted too, but the Color32 overload never writes it.
        return GetColorCode(new Color32((byte)Mathf.CeilToInt(color.r * 255), (byte)Mathf.CeilToInt(color.g * 255), (byte)Mathf.CeilToInt(color.b * 255), (byte)Mathf.CeilToInt(color.a * 255)), context);
    }

    public static string GetColorCode(Color32 color, string context)
    {
        System.Text.StringBuilder themeColorBuilder = new System.Text.StringBuilder();

        themeColorBuilder.Append("[");
        // Hex is padded to two digits, so 10 gives 0A; r 255, g 0, b 128 with the text hi yields
        // [FF0080]hi[-].
        themeColorBuilder.Append(color.r.ToString("X").PadLeft(2, '0'));
        themeColorBuilder.Append(color.g.ToString("X").PadLeft(2, '0'));
        themeColorBuilder.Append(color.b.ToString("X").PadLeft(2, '0'));
        themeColorBuilder.Append("]");
        themeColorBuilder.Append(context);
        themeColorBuilder.Append("[-]");
        return themeColorBuilder.ToString();
    }

    public static Color ChangeBytesToColor(byte[] bytes)
    {
        if (bytes == null || bytes.Length != 3)
        {
            JZLog.LogError("颜色表配置有误");
            // Bad input logs an error and returns a default Color with all components zero.
            return new Color();
        }

        // Alpha is fixed at 255, since the byte table supplies only RGB.
        return new Color32(bytes[0], bytes[1], bytes[2], 255);
    }

    public static void ShieldFunction()
    {
        Hint.Show("该功能暂未开放");
    }
}
