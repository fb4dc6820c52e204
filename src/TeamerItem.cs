/*
 * Represents one hero already in the team. A click removes that hero through
 * FormationProxy.QuitTeam, and UpdateContent refreshes the photo only when a different hero is
 * bound. MoveTo animates the tile over moveTime seconds in local or world space. It can optionally
 * fade every child widget and then return the object to the Pool before the callback runs.
 */
using System.Collections;
using UnityEngine;
using PureMVC.Patterns;

[RequireComponent(typeof(HeroPhoto))]
public class TeamerItem : MonoBehaviour
{
    private HeroData _hero;

    public HeroData hero
    {
        get { return _hero; }
    }

    public FormationProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy; }
    }

    public float moveTime = 0.2f;

    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickTeamerItem;
    }

    private void _OnClickTeamerItem(GameObject go)
    {
        proxy.QuitTeam(_hero);
    }

    public void UpdateContent(HeroData hero)
    {
        if (_hero != hero)
        {
            _hero = hero;
            GetComponent<HeroPhoto>().UpdateContent(_hero);
        }
    }

    public void MoveTo(Vector3 to, bool fadeOut = false, System.Action callback = null, bool isWorldPosMove = false)
    {
        StartCoroutine(_Move(to, fadeOut, callback, isWorldPosMove));
    }

    private IEnumerator _Move(Vector3 to, bool fadeOut, System.Action callBack, bool isWorldPosMove)
    {
        Vector3 from = Vector3.zero;

        if (isWorldPosMove) from = transform.position;
        else from = transform.localPosition;

        float time = 0;
        // The first yield comes before any movement, and time can pass moveTime on the last frame.
        // Vector3.Lerp and Mathf.Lerp clamp t to 0..1, so the tile ends exactly at the target and
        // fully transparent. A moveTime of zero or less skips the loop and leaves the tile where
        // it was.
        while (time < moveTime)
        {
            yield return null;
            time += Time.deltaTime;

            if (isWorldPosMove) transform.position = Vector3.Lerp(from, to, time / moveTime);
            else transform.localPosition = Vector3.Lerp(from, to, time / moveTime);

            if (fadeOut)
            {
                float alpha = Mathf.Lerp(1f, 0, time / moveTime);
                var widgets = GetComponentsInChildren<UIWidget>();
                foreach (var w in widgets)
                {
                    w.alpha = alpha;
                }
            }
        }

        // A faded tile is handed back to the Pool before the callback runs.
        if (fadeOut)
        {
            Pool.Recycle(this.gameObject);
        }

        if (callBack != null)
            callBack();
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickTeamerItem;
        _hero = null;
    }
}
