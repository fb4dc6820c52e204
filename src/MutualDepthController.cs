/*
 * Records the original depth and look of a set of UIWidgets so that one of them at a time can be
 * raised and highlighted and then put back. Add registers a widget with either a highlight colour
 * or an alternate sprite name and width offset, and takes a snapshot of its current depth, colour,
 * or sprite and width. Outline raises the chosen widget above its snapshot depth and applies its
 * highlight, and it restores every other registered widget. Reset restores them all. Because
 * snapshots are taken at Add time, the widget's state at that moment is what later counts as
 * original.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 只管理两层深度之间的关系 加编号前缀解决多层冲突
/// </summary>
public class MutualDepthController {
    /// <summary>
    /// Members start at 1. Reset and Outline act only on COLOR and SPRITE and leave widgets in any
    /// other mode untouched.
    /// </summary>
    public enum OutlineMode
    {
        OUTLINE_MODE_NONE = 1,
        OUTLINE_MODE_COLOR,
        OUTLINE_MODE_SPRITE
    };

    /// <summary>
    /// Snapshot for one widget. COLOR entries use the colour fields and SPRITE entries use the
    /// sprite name and width fields, while originDepth is used in both modes.
    /// </summary>
    public class OutlineSetting
    {
        public int originDepth;
        public Color originColor;
        public Color outlineColor;
        public string originSpriteName;
        public string outlineSpriteName;
        public int orginalWidth;
        public int offsetWidth;
        public OutlineMode outlineMode;
    }
    private GameObject _foreLayer; //上层
    private Dictionary<UIWidget, OutlineSetting> _layerDictionary = new Dictionary<UIWidget, OutlineSetting>();

    public Dictionary<UIWidget, OutlineSetting> layerDictionary { get { return _layerDictionary; } private set { _layerDictionary = value; } }

    public GameObject foreLayer { get { return _foreLayer; } set { _foreLayer = value; }}

    public void Add(UIWidget go)
    {
        Add(go, new Color(0.6f, 1f, 0.2f, 1f));
    }

    public void Add(UIWidget go, Color highLightColor)
    {
        // Re-adding replaces the snapshot with the widget's current state, so a widget re-added
        // while outlined keeps its raised depth and highlight colour as its originals.
        if (layerDictionary.ContainsKey(go))
        {
            layerDictionary[go] = new OutlineSetting() { 
                    originDepth = go.depth,
                    outlineColor = highLightColor,
                    originColor = go.color,
                    outlineMode = OutlineMode.OUTLINE_MODE_COLOR
                    };
        }
        else
        {
            layerDictionary.Add(go, new OutlineSetting()
            {
                originDepth = go.depth,
                outlineColor = highLightColor,
                originColor = go.color,
                outlineMode = OutlineMode.OUTLINE_MODE_COLOR
            });
        }

    }

    /// <summary>
    /// go must be a UISprite, because for any other widget the as-cast yields null and reading
    /// spriteName throws. A width of 100 with offsetSize 10 is drawn at 110 while outlined.
    /// </summary>
    public void Add(UIWidget go, string str, int offsetSize=0)
    {
        string sprite_normal = (go as UISprite).spriteName;
        if (layerDictionary.ContainsKey(go))
        {
            layerDictionary[go] = new OutlineSetting()
            {
                originDepth = go.depth,
                outlineMode = OutlineMode.OUTLINE_MODE_SPRITE,
                originSpriteName = sprite_normal,
                outlineSpriteName = str,
                offsetWidth = offsetSize,
                orginalWidth = (go as UISprite).width
            };
        }
        else
        {
            layerDictionary.Add(go, new OutlineSetting()
            {
                originDepth = go.depth,
                outlineMode = OutlineMode.OUTLINE_MODE_SPRITE,
                originSpriteName = sprite_normal,
                outlineSpriteName = str,
                offsetWidth = offsetSize,
                orginalWidth = (go as UISprite).width
            });
        }
    }
    /// <summary>
    /// Restores every entry but keeps them all registered, so Outline can be called again
    /// afterwards.
    /// </summary>
    public void Reset()
    {
        foreach (UIWidget go in layerDictionary.Keys)
        {
            go.depth = layerDictionary[go].originDepth;
            switch (layerDictionary[go].outlineMode)
            {
                case OutlineMode.OUTLINE_MODE_COLOR:
                    go.color = layerDictionary[go].originColor;
                    break;
                case OutlineMode.OUTLINE_MODE_SPRITE:
                    (go as UISprite).spriteName = layerDictionary[go].originSpriteName;
                    (go as UISprite).width = layerDictionary[go].orginalWidth;
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Only one widget is outlined per call, and every other registered widget is put back to its
    /// snapshot. If go is not registered, all widgets are simply restored.
    /// </summary>
    public void Outline(UIWidget go, int offset = 1, bool ifHighLight = true)
    {
        foreach (UIWidget button in layerDictionary.Keys)
        {
            OutlineSetting setting = layerDictionary[button];
            if (button == go)
            {
                // Depth is set relative to the snapshot, not to the current depth, so originDepth
                // 5 with offset 1 gives 6 however often Outline runs.
                button.depth = setting.originDepth + offset;
                // With ifHighLight false the widget is only raised, and a highlight left on it by
                // an earlier call stays.
                if (ifHighLight)
                {
                    switch (setting.outlineMode)
                    {
                        case OutlineMode.OUTLINE_MODE_COLOR:
                            go.color = layerDictionary[go].outlineColor;
                            break;
                        case OutlineMode.OUTLINE_MODE_SPRITE:
                            UISprite curSprite = go as UISprite;
                            curSprite.spriteName = setting.outlineSpriteName;
                            curSprite.width = setting.orginalWidth + setting.offsetWidth;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                button.depth = layerDictionary[button].originDepth;
                switch (setting.outlineMode)
                {
                    case OutlineMode.OUTLINE_MODE_COLOR:
                        button.color = setting.originColor;
                        break;
                    case OutlineMode.OUTLINE_MODE_SPRITE:
                        (button as UISprite).spriteName = setting.originSpriteName;
                        (button as UISprite).width = setting.orginalWidth;
                        break;
                    default:
                        break;
                }
            }
        }
    }

}
