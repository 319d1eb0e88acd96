using Enums;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's home node. It keeps that side's store and shows the player's face.
/// </summary>
public class PlayerView : NodeView
{
    /// <summary>
    /// The store's full amount; UpdateResTransfer compares with exactly this.
    /// </summary>
    const float MAX_RES = 500;

    /// <summary>
    /// How long a happy or angry face holds before it turns idle.
    /// </summary>
    const float ANIM_TIME = 1;

    PlayerType playerType;
    Image imgPlayer;
    float res;
    AnimType curAnim;
    float curAnimTime;

    public PlayerView(GameObject _gameObject, PlayerType _playerType)
    {
        gameObject = _gameObject;
        playerType = _playerType;
        sid = BattleMgr.Instance.GetSid();
        imgPlayer = gameObject.GetComponent<Image>();
    }

    public float GetRes()
    {
        return res;
    }

    public void AddRes(float value)
    {
        res = Mathf.Min(res + value, MAX_RES);
    }

    /// <summary>
    /// Empties the store for a new match.
    /// </summary>
    public void SetRes()
    {
        res = 0;
    }

    public void PlayAnim(AnimType animType)
    {
        curAnim = animType;
        curAnimTime = ANIM_TIME;
        RefIcon.SetUISprite(imgPlayer, "player" + playerType + animType);
    }

    public void UpdateHandle(float dt)
    {
        if (curAnim == AnimType.Idle)
        {
            return;
        }
        curAnimTime -= dt;
        if (curAnimTime <= 0)
        {
            PlayAnim(AnimType.Idle);
        }
    }
}
