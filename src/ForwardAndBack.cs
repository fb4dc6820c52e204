/*
 * Dashes the owner forward along x and back again over time hundredths of a second, then removes
 * itself. On the first unpaused frame, _InitFX records the home point and sets the target
 * distance/100 units away: +x when the hero isMine, -x otherwise. It can also deactivate the
 * hero's GameObject and add an InvincibleArmor. The first half moves out and the second half
 * returns, both smoothed.
 */
using UnityEngine;

public class ForwardAndBack: MoveEffect
{
    public int distance = 100;
    public int time = 100;

    public bool hideOwner = false;
    public bool isMagicInvincible;
    public bool isPhyInvincible;

    private float _passed = 0f;
    private Vector3 _homePostion;//返回点

    private Vector3 _targetPosition;//目标位置

    private InvincibleArmor _armor;

    private bool _isFirstFrame = true;

    protected override void _OnUpdate()
    {
        if (mHeroAction != null)
        {
            if (_isFirstFrame)
            {
                _InitFX();
            }


            // _passed counts hundredths of a second, the same unit as time, so time 100 lasts 1 s.
            _passed += Time.deltaTime * 100f;
            if (_passed > time)
            {
                DestroyFX();
                return;
            }
            else if (_passed*2 > time)
            {
                //返程
                transform.position = Vector3.Lerp(_targetPosition,_homePostion, Mathf.SmoothStep(1f,0f,(time - _passed) * 2 / time));
            }
            else
            {
                //正常位移
                transform.position = Vector3.Lerp(_homePostion, _targetPosition, Mathf.SmoothStep(0f, 1f, _passed*2 / time));
            }
        }
        else
        {
            Destroy(this);
        }
        
    }

    private void DestroyFX()
    {
        // Undoes what _InitFX did, reactivating the hero and removing the armor, before the
        // component removes itself.
        if (hideOwner)
            mHeroAction.mHero.gameObject.SetActive(true);
        if (_armor != null)
        {
            Destroy(_armor);
        }
        Destroy(this);
        _isFirstFrame = true;
    }

    private void _InitFX()
    {
        _isFirstFrame = false;

        _homePostion = transform.position;
        Vector3 d = _homePostion;
        if (mHeroAction.mHero.isMine)
        {
            d.x += distance * 0.01f;
        }
        else
        {
            d.x -= distance * 0.01f;
        }
        _targetPosition = d;

        if (hideOwner)
            mHeroAction.mHero.gameObject.SetActive(false);

        //无敌护盾
        if (isMagicInvincible || isPhyInvincible)
        {
            _armor = mHeroAction.mHero.AddEffect<InvincibleArmor>();
            _armor.isMagicInvincible = isMagicInvincible;
            _armor.isPhyInvincible = isPhyInvincible;
        }
    }
}
