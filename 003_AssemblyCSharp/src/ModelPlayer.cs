/*
 * Shows a UserPlayer model under a given UI parent. init records the placement and starts loading
 * a fresh UserPlayer. When loading finishes, updateModel parents and positions the avatar and
 * fires the one-shot callback. updateBody applies new appearance data only after that first load.
 * showWeapon polls the timer until the weapon and animation control exist, then puts the weapon in
 * the hand, plays the action and shows the model 10 units later.
 */
using UnityEngine;
using AssemblyCSharp;

public class ModelPlayer
{
    public ModelPlayer()
    {

    }


    private GameObject _parent;
    private Vector3 _position;
    private Vector3 _angle;
    private float _scale;
    public delegate void LoadCallback();
    public LoadCallback _loadCallback = null;

    public UsData modelData = null;
    private UserPlayer playerModel = null;



    public void init(GameObject parent, Vector3 position, Vector3 angle, UsData data, LoadCallback loadCallBack = null, float scale = 1.5f)
    {
        _parent = parent;
        _position = position;
        _angle = angle;
        _scale = scale;
        _loadCallback = loadCallBack;

        modelData = data;

        // Writes the current space_id and turns alpha off on the caller's data object itself.
        modelData.space_id = PlayerData.getInstance().data.space_id;

        isFinishLoad = false;
        modelData.enable_Alpha = false;
        // A loaded earlier model is destroyed now. One still loading gets its callback replaced,
        // so it destroys its own avatar when it finishes instead of attaching.
        if (playerModel != null && playerModel.avatar != null)
        {
            GameObject.Destroy(playerModel.avatar);
        }
        if (playerModel != null)
        {
            UserPlayer oldModel = playerModel;
            oldModel.loadCallback = () => { if (oldModel.avatar != null) GameObject.Destroy(oldModel.avatar); };
        }
        playerModel = new UserPlayer();
        playerModel.SetDataByModelPlayer(modelData);
        playerModel.loadCallback = updateModel;
        playerModel.loadBody();
        playerModel.setShadowVisible(false);
        playerModel.isScene = false;
    }
    public GameObject GetTalismanObj()
    {
        return playerModel.talismanObj;
    }
    void updateModel()
    {
        // If the parent is gone by the time loading ends, the model is thrown away.
        if (_parent == null)
        {
            GameObject.Destroy(Avatar);
        }
        else
        {
            isFinishLoad = true;
            playerModel.modelRemoveAllTimeFrame();
            playerModel.setShadowVisible(false);
            playerModel.setPerformanceVisible(3);
            Avatar.layer = _parent.layer;
            Avatar.transform.parent = _parent.transform; ;
            Avatar.transform.localScale = Vector3.one * _scale;
            Avatar.transform.localPosition = _position;
            Avatar.transform.localEulerAngles = _angle;

            if (_loadCallback != null)
            {
                _loadCallback();
                // Cleared so the callback fires only once per init.
                _loadCallback = null;
            }
        }
    }
    UsData usData = null;

    /// <summary>
    /// Before the first load finishes, the data is only stored. updateModel does not apply it, so
    /// it takes effect on a later call.
    /// </summary>
    public void updateBody(UsData data)
    {
        usData = data;
        if (isFinishLoad)
        {
            updateBody();
        }
    }
    private void check()
    {
        if (Avatar != null && _parent != null && Avatar.transform.parent != _parent.transform)
        {
            Avatar.transform.parent = _parent.transform;
            // Re-parenting here sets scale 100, unlike the _scale used in updateModel. An avatar
            // left unparented or under the shared thing root is destroyed.
            Avatar.transform.localScale = new Vector3(100, 100, 100);
            Avatar.transform.localPosition = _position;
            Avatar.transform.localEulerAngles = _angle;
            playerModel.setShadowVisible(false);
        }
        if (Avatar != null && (Avatar.transform.parent == null || Avatar.transform.parent == DataUtils.getThingGo.transform))
            GameObject.Destroy(Avatar);
    }

    void updateBody()
    {
        if (usData == null) return;
        usData.enable_Alpha = false;
        playerModel.SetDataByModelPlayer(usData);
        playerModel.updateBody();
    }

    public void setActive(bool show)
    {
        if (playerModel != null && playerModel.avatar != null)
        {
            playerModel.avatar.SetActive(show);
        }
    }
    public void setAction(int action)
    {
        if (playerModel != null && playerModel.animationControl != null)
            playerModel.animationControl.SetAction(action, 1, false); ;
    }

    public void setActionOnArea(int action)
    {
        if (playerModel != null && playerModel.animationControl != null)
        {
            playerModel.animationControl.SetAction(action, 1, false);
        }
    }
    /// <summary>
    /// Throws if read before init has created the model.
    /// </summary>
    public GameObject Avatar
    {
        get
        {
            return playerModel.avatar;
        }
    }
    /// <summary>
    /// Action remembered by showWeapon for checkCanPlayWeapon.
    /// </summary>
    int _aciton = -1;
    public void showWeapon(int action)
    {
        _aciton = action;
        // Checks every 3 timer units; the check removes itself once the weapon and animation
        // control are ready.
        FrameTimerManager.getInstance("default").add(3, 0, checkCanPlayWeapon);
    }

    private void checkCanPlayWeapon()
    {
        if (playerModel != null && playerModel.animationControl != null && playerModel.weapon != null)
        {
            FrameTimerManager.getInstance("default").remove(checkCanPlayWeapon);
            setActionWithWeapen(_aciton);
        }
    }
    bool isFinishLoad = false;
    public void setActionWithWeapen(int action)
    {
        if (playerModel != null && playerModel.animationControl != null && playerModel.weapon != null)
        {
            playerModel.weapon.transform.parent = playerModel._weapon_hand_p;
            playerModel.weapon.transform.localScale = new Vector3(1, 1, 1);
            playerModel.weapon.transform.localPosition = Vector3.zero;
            playerModel.weapon.transform.localRotation = new Quaternion(0, 0, 0, 0);

            playerModel.animationControl.SetAction(action, 1, false);
            // onFrame removes itself after 10 units and shows the model.
            FrameTimerManager.getInstance("default").add(10, 0, onFrame);
        }
    }

    public void onFrame()
    {
        FrameTimerManager.getInstance("default").remove(onFrame);
        setActive(true);
    }

    void onDelayToAttack()
    {
        FrameTimerManager.getInstance("default").remove(onDelayToAttack);
        setActionWithWeapen(_aciton);
    }

    public GameObject GetWeapen()
    {
        if (playerModel == null)
            return null;

        return playerModel.weapon;
    }
}
