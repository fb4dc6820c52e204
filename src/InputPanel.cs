/*
 * Shows one pooled text-entry panel that edits the text of a given UILabel. Show copies the
 * label's text into the input, selects it and sizes the background, and each later edit resizes it
 * again. Submit, keypad Enter and the OK button write the input value back to the label, while a
 * mask click or Escape closes the panel. Listeners are hooked in _Init and unhooked in _Dispose,
 * and the static instance is pulled from the pool on first access.
 */
using UnityEngine;

public class InputPanel : Panel
{

    //单行输入框最小高度
    public const int MAX_HEIGHT = 60;

    /// <summary>
    /// The label being edited. Its text is read when the panel is shown and overwritten by submit,
    /// keypad Enter or OK, and the reference is cleared on dispose.
    /// </summary>
    private UILabel _parent;

    public UIInput input;
    public UISprite spriteBackground;
    public UIButton btnOk;

    /// <summary>
    /// One delegate object per panel wraps the static _OnChanged, which reaches back through
    /// instance, so adding it to onChange resizes this panel's background on every edit.
    /// </summary>
    EventDelegate changeDelegate = new EventDelegate(_OnChanged);

    private InputPanel()
    {
         
    }

    #region Public Method
    private static InputPanel _instance = null;
    /// <summary>
    /// Every read goes through _CreatePanel, so reading instance after Close pulls a new panel from
    /// the pool.
    /// </summary>
    public static InputPanel instance
    {
        get
        {
            _CreatePanel();
            return _instance;
        }
    }

    public static void Show(UILabel _input)
    {
        _DoShow(_input);
    }

    static void _DoShow(UILabel _input)
    {
        instance._parent = _input;
        instance.input.isSelected = true;
        instance.input.value= _input.text;
        // The height is the label height plus 10 of padding, never below MAX_HEIGHT: a 30-high
        // label gives 60 and an 80-high label gives 90.
        instance.spriteBackground.height = System.Math.Max(MAX_HEIGHT, instance.input.label.height + 10);
        instance.input.onChange.Add(instance.changeDelegate);
         
    }

    static void _OnChanged()
    {
        if (instance.input != null)
        {
            instance.spriteBackground.height = System.Math.Max(MAX_HEIGHT, instance.input.label.height + 10);
         }
    }

    public static void Close()
    {
        if (instance._parent != null)
        {
        }
        if (_instance != null)
        {
            _instance.ToClosePanel();
            _instance = null;
        }
    }
    #endregion


    #region Private Method
    void _OnClickMask(GameObject go)
    {
        Close();
    }

    void _OnSubmit(GameObject go)
    {
        if (_parent != null)
        {
            _parent.text = input.value;
        }
    }

    /// <summary>
    /// Keypad Enter writes the value back but keeps the panel open, Escape closes it, and every
    /// other key is ignored.
    /// </summary>
    void _OnKey(GameObject go, KeyCode key)
    {
        switch (key)
        {
            case KeyCode.KeypadEnter:
                if (_parent != null)
                {
                    _parent.text = input.value;
                }
                break;
            case KeyCode.Escape:
                Close();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Closes through ToClosePanel directly, unlike Close, so the static _instance reference stays
    /// set.
    /// </summary>
    void _OnClickOk(GameObject go)
    {
        instance._parent.text = instance.input.value;
        _instance.ToClosePanel();
   }
    #endregion


    #region Override Method
    protected override void _Init()
    {
        base._Init();
        // Every listener added here is removed in _Dispose with the same target and handler, so
        // the two lists have to change together.
        Pool.GetComponent<UIEventListener>(input).onKey += _OnKey;
        Pool.GetComponent<UIEventListener>(Mask).onKey += _OnKey;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
        Pool.GetComponent<UIEventListener>(input).onSubmit += _OnSubmit;
        Pool.GetComponent<UIEventListener>(btnOk).onClick += _OnClickOk;
    }

    protected override void _Dispose()
    {
        base._Dispose();
        _parent = null;

        Pool.GetComponent<UIEventListener>(input).onKey -= _OnKey;
        Pool.GetComponent<UIEventListener>(Mask).onKey -= _OnKey;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
        Pool.GetComponent<UIEventListener>(input).onSubmit -= _OnSubmit;
        Pool.GetComponent<UIEventListener>(btnOk).onClick -= _OnClickOk;
        
    }
    #endregion

    static void _CreatePanel()
    {
        if (_instance == null)
        {
            _instance = Pool.Get("GUI_InputPanel", Scene.Instance.uiLayer2D).GetComponent<InputPanel>();
        }
    }
}
