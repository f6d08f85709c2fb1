/*
 * Keeps an orthographic camera inside a rectangle centred on the world origin, with one corner at
 * this object's first child. Awake works out the four corners and the largest camera size that
 * fits. Subclasses then call SetPosCameraCanUse to push the camera back inside, or
 * GetPosCameraCanUse to get a corrected position and compare it with posNull. PosC extends a line
 * past a point so the camera can zoom towards the cursor.
 */
using UnityEngine;

public class CondisionZoomMoveCamera : MonoBehaviour {

	[SerializeField]
	protected Camera cameraZoomMove;

	protected Vector2 pos1, pos3, pos2, pos4;	// pos1- đỉnh bên phải, phù hợp trục Oy ; Các đỉnh còn lại theo chiều kim đồng hồ
	protected float zCameraDefault;
	protected float maxZoomSize = 10f;
	protected float epsilon = 0.01f;
	protected Vector3 posNull = new Vector3 (-10000, -10000, 10000);

	protected void Awake(){
		zCameraDefault = cameraZoomMove.transform.position.z;
		// posNull gets the same z that GetPosCameraCanUse writes into every result, so comparing a
		// result with posNull stays exact.
		posNull.z = zCameraDefault;
		// xác định góc
		pos1 = transform.GetChild (0).position;
		// The other corners come from mirroring pos1 through the origin, so the rectangle is
		// always centred at (0,0).
		pos3 = new Vector2 (-pos1.x, -pos1.y);
		pos2 = new Vector2 (pos1.x, pos3.y);
		pos4 = new Vector2 (pos3.x, pos1.y);
		maxZoomSize = GetOrthographicSizeMax ();
	}

	#region FUNCTION OPTIMISE POSITION CAMERA CAN USE
	
	// vẽ hình chữ nhật
	protected void OnDrawGizmos(){
		// In the editor a missing corner child is created, so GetChild(0) always has something to
		// read.
		if (transform.childCount < 1) {
			GameObject obj = new GameObject ("Pos1");
			obj.transform.SetParent (transform);
			obj.transform.position = new Vector3 (-2f, -2f, 0);
		}
		pos1 = transform.GetChild (0).position;
		pos3 = new Vector2 (-pos1.x, -pos1.y);
		pos2 = new Vector2 (pos1.x, pos3.y);
		pos4 = new Vector2 (pos3.x, pos1.y);
		Gizmos.DrawLine (pos1, pos2);
		Gizmos.DrawLine (pos3, pos2);
		Gizmos.DrawLine (pos3, pos4);
		Gizmos.DrawLine (pos1, pos4);
	}
    protected float GetOrthographicSizeMax()
	{
		// This is the largest size whose view fits the rectangle's width. For pos1 (5,3) on
		// 1920x1080 the size is 1080*5/1920 = 2.81; its height 5.63 is under 6, so 2.81 is kept.
		// Otherwise half the height is used.
		float sizeMax=Screen.height*(Vector2.Distance(pos1,pos4)/2)/Screen.width;
		
		if (sizeMax*2 > Vector2.Distance(pos1, pos2))
		{
			sizeMax = Vector2.Distance(pos1,  pos2) / 2;
		}

		return sizeMax;
	}


    protected void SetPosCameraCanUse(Camera _camera)
	{
		float cooridorHeight = _camera.orthographicSize;
        float cooridorWidth = cooridorHeight * Screen.width / Screen.height;

		// Each limit is the rectangle's half-extent minus the camera's half-view. For pos1 (5,3),
		// size 2 at 16:9 gives half-width 3.56, so xMax = |5-3.56| = 1.44 and yMax = |3-2| = 1.
		float xMax = Mathf.Abs( -cooridorWidth + Vector2.Distance(pos1, new Vector2(pos3.x, pos1.y)) / 2);

		float yMax = Mathf.Abs (-cooridorHeight + Vector2.Distance (pos1, new Vector2(pos1.x, pos3.y)) / 2);



		// Only the first axis found out of range is corrected per call, so after an x correction y
		// waits for a later call.
		if ( _camera.transform.position.x > Mathf.Abs(xMax) )
		{
            _camera.transform.position = new Vector3(Mathf.Abs(xMax), _camera.transform.position.y, _camera.transform.position.z);
		}
        else if (_camera.transform.position.x < -xMax)
		{
            _camera.transform.position = new Vector3(-xMax, _camera.transform.position.y, _camera.transform.position.z);
		}
        else if (_camera.transform.position.y > Mathf.Abs(yMax))
		{
            _camera.transform.position = new Vector3(_camera.transform.position.x, Mathf.Abs(yMax), _camera.transform.position.z);
		}
        else if (_camera.transform.position.y < -yMax)
		{
            _camera.transform.position = new Vector3(_camera.transform.position.x, -yMax, _camera.transform.position.z);
        }
	}
	/// <summary>
	/// Same limits as SetPosCameraCanUse, but it returns the clamped position instead of moving the
	/// camera, or posNull when no axis is out of range.
	/// </summary>
	protected Vector3 GetPosCameraCanUse(Camera _camera)
	{
		float cooridorHeight = _camera.orthographicSize;
		float cooridorWidth = cooridorHeight * Screen.width / Screen.height;

		float xMax = Mathf.Abs( -cooridorWidth + Vector2.Distance(pos1, new Vector2(pos3.x, pos1.y)) / 2);

		float yMax = Mathf.Abs (-cooridorHeight + Vector2.Distance (pos1, new Vector2(pos1.x, pos3.y)) / 2);

		Vector3 vec = posNull;

		if ( _camera.transform.position.x > Mathf.Abs(xMax) )
		{
			vec = new Vector3( Mathf.Abs(xMax), _camera.transform.position.y, _camera.transform.position.z);
		}
		else if (_camera.transform.position.x < -xMax)
		{
			vec = new Vector3(-xMax, _camera.transform.position.y, _camera.transform.position.z);
		}
		else if (_camera.transform.position.y > Mathf.Abs(yMax))
		{
			vec = new Vector3(_camera.transform.position.x, Mathf.Abs(yMax), _camera.transform.position.z);
		}
		else if (_camera.transform.position.y < -yMax)
		{
			vec = new Vector3(_camera.transform.position.x, -yMax, _camera.transform.position.z);
		}
		// xay ra hieu ung kharr
		vec.z = zCameraDefault;
		return vec;
	}

	#endregion

	#region FUNCTION OPTIMISE POSITION CAMERA CAN USE

	// Tao điểm C trên đường thẳng AB, sau B, sao cho BC = g
	protected Vector2 PosC(Vector2 A, Vector2 B,float g)
	{
		// C = A + (B-A)*(ab+g)/ab. For A (0,0), B (2,0) and g 1 the ratio is 1.5, giving C (3,0).
		// If A and B coincide, the origin is returned.
		float ab = Vector2.Distance(A, B);
        if (ab != 0)
        {
            float ratio = (ab + g) / ab;
            return new Vector2((B.x - A.x) * ratio + A.x, (B.y - A.y) * ratio + A.y);
        }
        else return new Vector2(0, 0);
        

		
	}
	#endregion
}
