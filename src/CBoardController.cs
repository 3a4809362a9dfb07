/*
 * Drives touch zoom and pan of the board it is attached to. Update picks an action by touch count:
 * two touches pinch-zoom, one pans, none clears the pinch flag, and more than two do nothing. Once
 * a pinch starts, panning stays off until every finger has lifted. Dropping to one finger in the
 * middle of a pinch therefore does not move the board.
 */
using UnityEngine;

public class CBoardController : MonoBehaviour {
    private bool _bPinchActive;
    private float _iPanActivationTolerance = 0.6f;
    private float _iPanActivationAccumulator;
    private float _iZoomSpeed = 0.005f;
    private float _iMaxZoom = 1.75f;
    private float _iMinZoom = 1f;
    private Vector3 _pStartPos;
    

    void _pinch() {
        _bPinchActive = true;

        // Store both touches.
        Touch touchZero = Input.GetTouch(0);
        Touch touchOne = Input.GetTouch(1);

        // Find the position in the previous frame of each touch.
        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

        // Find the magnitude of the vector (the distance) between the touches in each frame.
        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

        // Find the difference in the distances between each frame.
        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
        float fZoomValue = transform.localScale.x - deltaMagnitudeDiff * _iZoomSpeed;
        Debug.Log(fZoomValue);

        // The scale stays between 1 and 1.75.
        if (fZoomValue > _iMaxZoom) {
            fZoomValue = _iMaxZoom;
        } else if (fZoomValue < _iMinZoom) {
            fZoomValue = _iMinZoom;
        }

        // Only x and y follow the zoom; z keeps its value.
        transform.localScale = new Vector3(fZoomValue, fZoomValue, transform.localScale.z);
    }

    private void _pan() {
        if (_bPinchActive) {
            return;
        }
        Touch touchZero = Input.GetTouch(0);
        
        if (touchZero.phase == TouchPhase.Began) {
            _pStartPos = Camera.main.ScreenToWorldPoint(touchZero.position);
        } else if (touchZero.phase == TouchPhase.Moved) {
            Vector3 pNewPos = (Camera.main.ScreenToWorldPoint(touchZero.position) - _pStartPos);

            // Movement sums across the frames of one drag, and the board stays still until the sum
            // passes 0.6 world units. Example: steps of 0.25 give 0.25, 0.5 and 0.75, so the third
            // step moves it.
            _iPanActivationAccumulator += pNewPos.magnitude;
            if (_iPanActivationAccumulator > _iPanActivationTolerance) {
                transform.position = new Vector3(transform.position.x + pNewPos.x, transform.position.y + pNewPos.y, transform.position.z);
            }
            
            // Resetting the anchor makes each move a per-frame delta.
            _pStartPos = Camera.main.ScreenToWorldPoint(touchZero.position);
        } else if (touchZero.phase == TouchPhase.Ended) {
            _iPanActivationAccumulator = 0;
        }
    }

	void Update () {
        if (Input.touchCount == 2) {
            _pinch();
        } else if (Input.touchCount == 1) {
            _pan();
        } else if (Input.touchCount == 0) {
            _bPinchActive = false;
        }
	}
}
