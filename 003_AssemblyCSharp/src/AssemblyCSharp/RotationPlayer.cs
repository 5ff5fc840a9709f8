/*
 * Shows the player's character model in a UI panel and lets the user spin it around its vertical
 * axis by dragging with a finger or the mouse. The constructor builds the model from a supplied
 * UsData or from the current PlayerData, adds a trigger collider to the holder object, and
 * registers Update with the "default" frame timer. Update and RayControl share the hitPlayer flag
 * and rotationY: a press that hits the collider enables dragging, and each drag frame steps the
 * yaw by 5 degrees. destroy must be called to unregister the timer and remove the created objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
public class RotationPlayer
{

        /// <summary>
        /// The holder "content" is created under parent at the origin, and the model is attached to
        /// it. When usData is null, a fresh UsData is filled from the current player's PlayerData
        /// and marked as a UI model with hp 1. The model is initialised with the starting yaw
        /// rotationY (170) and kept inactive until setAction(0) has run. Callers that pass usData
        /// keep a reference to that same object in modelData, so later updateModel calls write into
        /// it.
        /// </summary>
        public RotationPlayer(GameObject parent, string url, UsData usData = null, object obj = null, ModelPlayer.LoadCallback loadCallBack = null)
        {
            this._parent = parent;
            if (content == null)
            {
                content = UICreate.createGameObject(_parent, 0f, 0f, 0f);
                content.name = "rotationPlayer";
            }

            this.modelData = usData;
            if (playerModel == null)
            {
                if (usData == null)
                {
                    modelData = new UsData();
                    modelData.career = PlayerData.getInstance().data.career;
                    modelData.cid = PlayerData.getInstance().data.cid;
                    modelData.srcCid = PlayerData.getInstance().data.srcCid;
                    modelData.category = PlayerData.getInstance().data.category;
                    modelData.nickname = "";
                    modelData.hp = 1;
                    modelData.kind = AnKind.USER;
                    modelData.fashionList = PlayerData.getInstance().data.fashionList;
                    modelData.equipList = PlayerData.getInstance().data.equipList;
                    modelData.wingId = PlayerData.getInstance().data.wingId;
                    modelData.wingLvl = PlayerData.getInstance().data.wingLvl;
                    modelData.talismanId = PlayerData.getInstance().data.talismanId;
                    modelData.talismanGrade = PlayerData.getInstance().data.talismanGrade;
                    modelData.allIntensifyLvl = PlayerData.getInstance().data.allIntensifyLvl;
                    modelData.IsUI = true;
                    modelData.dir = 0;
                    playerModel = new ModelPlayer();
                    playerModel.init(content, Vector3.zero, new Vector3(0, rotationY, 0), modelData, loadCallBack, 1.5f);
                    playerModel.setActive(false);
                }
                else
                {
                    playerModel = new ModelPlayer();
                    playerModel.init(content, Vector3.zero, new Vector3(0, rotationY, 0), usData, loadCallBack, 1.5f);
                    playerModel.setActive(false);
                }
            }
            // NGUI widget collider on the holder is what RayControl tests for; its centre and size
            // are set in local units and can be changed later with setColliderCenter and
            // setColliderSize.
            boxCollider = NGUITools.AddWidgetCollider(content);
            boxCollider.center = new Vector3(0f, 150f, -10f);
            boxCollider.isTrigger = true;
            boxCollider.size = new Vector3(300f, 350f, 300f);
            // Update runs every frame through the frame timer rather than as a MonoBehaviour
            // callback, because this class is a plain object.
            FrameTimerManager.getInstance("default").add(0, 0, new FrameTimeItem.OnTick0(Update), null, -1);
            playerModel.setAction(0);
            playerModel.setActive(true);
            // Physics.Raycast ignores disabled colliders, so turning off the avatar's own
            // BoxCollider leaves the holder collider as the hit target in RayControl.
            BoxCollider bc = playerModel.Avatar.GetComponent<BoxCollider>();
            if (bc != null)
                bc.enabled = false;
        }

        /// <summary>
        /// Copies only the appearance fields from data into modelData and rebuilds the body;
        /// career, rotation and the holder position are left as they are.
        /// </summary>
        public void updateModel(UsData data)
        {
            modelData.cid = data.cid;
            modelData.srcCid = data.srcCid;
            modelData.category = data.category;
            modelData.nickname = "";
            modelData.hp = 1;
            modelData.kind = AnKind.USER;
            modelData.fashionList = data.fashionList;
            modelData.equipList = data.equipList;
            modelData.wingId = data.wingId;
            modelData.wingLvl = data.wingLvl;
            modelData.IsUI = true;
            modelData.talismanId = data.talismanId;
            modelData.talismanGrade = data.talismanGrade;
            modelData.allIntensifyLvl = data.allIntensifyLvl;
            playerModel.updateBody(modelData);
        }

        /// <summary>
        /// Rebuilds the body from the current modelData, for example after the player's equipment
        /// has changed.
        /// </summary>
        public void changeBody()
        {
            if (modelData == null)
            {
                modelData.cid = PlayerData.getInstance().data.cid;
                modelData.srcCid = PlayerData.getInstance().data.srcCid;
                modelData.category = PlayerData.getInstance().data.category;
                modelData.career = PlayerData.getInstance().data.career;
                modelData.nickname = "";
                modelData.hp = 1;
                modelData.kind = AnKind.USER;
                modelData.fashionList = PlayerData.getInstance().data.fashionList;
                modelData.equipList = PlayerData.getInstance().data.equipList;
                modelData.wingId = PlayerData.getInstance().data.wingId;
                modelData.wingLvl = PlayerData.getInstance().data.wingLvl;
                modelData.talismanId = PlayerData.getInstance().data.talismanId;
                modelData.talismanGrade = PlayerData.getInstance().data.talismanGrade;
                modelData.allIntensifyLvl = PlayerData.getInstance().data.allIntensifyLvl;
                modelData.IsUI = true;
            }
            playerModel.updateBody(modelData);
        }

        /// <summary>
        /// Shows the current player wearing the given fashion set without changing PlayerData; the
        /// equipment list still comes from the live player data.
        /// </summary>
        public void previewBody(Dictionary<int, EquipVO> fashionList)
        {

            modelData.cid = PlayerData.getInstance().data.cid;
            modelData.srcCid = PlayerData.getInstance().data.srcCid;
            modelData.category = PlayerData.getInstance().data.category;
            modelData.career = PlayerData.getInstance().data.career;
            modelData.nickname = "";
            modelData.hp = 1;
            modelData.kind = AnKind.USER;
            modelData.fashionList = fashionList;
            modelData.equipList = PlayerData.getInstance().data.equipList;
            modelData.IsUI = true;
            playerModel.updateBody(modelData);
        }

        public  GameObject avatar
        {
            get { return playerModel.Avatar; }
        }

        /// <summary>
        /// Touch and mouse input are both checked each frame. Only the first touch is read: Began
        /// starts a hit test, Moved rotates only while hitPlayer is set, and Ended clears the flag.
        /// A leftward drag (negative delta) adds 5 degrees and a rightward one subtracts 5,
        /// whatever the drag speed. For example, 355 plus 5 is 360 and stays; one more step gives
        /// 365, which wraps to 0. Going down, 0 minus 5 gives -5, which wraps to 360.
        /// </summary>
        private void Update()
        {
            if (Input.touchCount > 0)
            {
                tTouch = Input.GetTouch(0);
                if(tTouch.phase == TouchPhase.Began) {
                    RayControl();
                }else if (hitPlayer && tTouch.phase == TouchPhase.Moved)
                {
                    newx = tTouch.deltaPosition.x;
                    if (newx < 0)
                    {
                        rotationY += 5;
                        if (rotationY > 360)
                        {
                            rotationY = 0;
                        }
                    }
                    else if (newx > 0)
                    {
                        rotationY -= 5;
                        if (rotationY < 0)
                        {
                            rotationY = 360;
                        }
                    }
                    avatar.transform.localEulerAngles = new Vector3(0, rotationY, 0);
                    // On the first rotation after the talisman exists, it is moved under a new
                    // empty object placed at its world position. That object is created once,
                    // because later frames see taliParentObj set, and it is destroyed in destroy.
                    if (playerModel.GetTalismanObj() != null && taliParentObj == null)
                    {
                        GameObject go = playerModel.GetTalismanObj();
                        taliParentObj = new GameObject("go");
                        taliParentObj.transform.position = go.transform.position;
                        go.transform.parent = taliParentObj.transform;
                    }
                }else if(hitPlayer && tTouch.phase == TouchPhase.Ended) {
                    hitPlayer = false;
                }
            }


            // The mouse path sets the same hitPlayer flag as the touch path but never clears it on
            // release. Dragging is gated by the button being held, so a stale flag only matters
            // when the next press misses every collider.
            if (Input.GetMouseButtonDown(0))
                RayControl();
            if (hitPlayer && Input.GetMouseButton(0))
            {
                // The "Mouse X" axis has the opposite sign to the touch delta test above: a
                // positive axis subtracts 5 degrees, which gives the same spin direction for the
                // same hand movement.
                float axis = Input.GetAxis("Mouse X");
                if (axis > 0)
                {
                    rotationY -= 5;
                    if (rotationY < 0) rotationY = 360;
                }
                else if (axis < 0)
                {
                    rotationY += 5;
                    if (rotationY > 360) rotationY = 0;
                }
                avatar.transform.localEulerAngles = new Vector3(0, rotationY, 0);
                if (playerModel.GetTalismanObj() != null && taliParentObj == null)
                {
                    GameObject go = playerModel.GetTalismanObj();
                    taliParentObj = new GameObject("go");
                    taliParentObj.transform.position = go.transform.position;
                    go.transform.parent = taliParentObj.transform;
                }
            }
        }

        /// <summary>
        /// Casts a ray up to 100 units from the NGUI camera through the pointer position. The press
        /// counts as a hit when the collider's parent has the same name as _parent, or when the hit
        /// collider is on content itself. A ray that hits nothing leaves hitPlayer unchanged.
        /// </summary>
        private void RayControl()
        {

            if (UICamera.mainCamera != null)
            {
                Ray ray = UICamera.mainCamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider != null && ((_parent != null && hit.transform != null && hit.transform.parent != null &&
                         hit.transform.parent.name == _parent.name) || hit.collider.gameObject == content.gameObject))
                    {
                        hitPlayer = true;
                    }
                    else
                    {
                        hitPlayer = false;
                    }
                }
            }
        }

        /// <summary>
        /// Adds angle to the avatar's current yaw and does not update rotationY, so the next drag
        /// step starts again from the stored rotationY.
        /// </summary>
        public void rotationRole(int angle)
        {
            avatar.transform.localEulerAngles = new Vector3(0, angle + avatar.transform.localEulerAngles.y, 0);
        }

        public void setAvatarSize(float x, float y, float z)
        {
            if (avatar != null)
            {
                avatar.transform.localScale = new Vector3(x, y, z);
            }
        }

        /// <summary>
        /// The collider's depth is set to 0; only width and height are used for the UI hit test.
        /// </summary>
        public void setColliderSize(float w, float h)
        {
            boxCollider.size = new Vector3(w, h, 0);
        }

        public void setColliderCenter(float x, float y, float z = 0f)
        {
            boxCollider.center = new Vector3(x, y, z);
        }

        /// <summary>
        /// Besides the position, the holder always gets a fixed tilt of (-5, 10, 0), so a caller's
        /// own rotation of content is overwritten here.
        /// </summary>
        public void setLocation(float x, float y, float z = 0)
        {
            content.transform.localPosition = new Vector3(x, y, z);
            content.transform.localEulerAngles = new Vector3(-5, 10, 0);
        }

        public void setLocalScale(float x, float y, float z)
        {
            content.transform.localScale = new Vector3(x, y, z);
        }

        public void SetVisible(bool b)
        {
            content.gameObject.SetActive(b);
        }
        /// <summary>
        /// Removing with a new delegate works because C# delegate equality compares the target and
        /// method, so it matches the one added in the constructor.
        /// </summary>
        public void destroy()
        {
            FrameTimerManager.getInstance("default").remove(new FrameTimeItem.OnTick0(Update));
            if (playerModel != null && playerModel.Avatar != null)
            {
                Object.Destroy(playerModel.Avatar);
            }
            if (content != null)
                Object.Destroy(content.gameObject);

            if (taliParentObj != null)
            {
                Object.Destroy(taliParentObj.gameObject);
            }
        }

        public ModelPlayer getPlayerModel()
        {
            return playerModel;
        }

        public GameObject content;
        private GameObject _parent;
        protected BoxCollider boxCollider;
        private int rotationY = 170;
        private UsData modelData;
        private RaycastHit hit;
        private bool hitPlayer;
        private float newx;
        private Touch tTouch;

        private ModelPlayer playerModel = null;
        GameObject taliParentObj;
}
}
