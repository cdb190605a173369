/*
 * Turns mouse drags that start inside a rectangle into a scroll offset on one axis, with fling
 * inertia after release. OnScroll must be called every frame, since it polls the mouse buttons
 * itself.
 */
using UnityEngine;

public class ScrollData
{

 public Vector2 scrollPosition = Vector2.zero;
 private Vector2 _scrollVelocity = Vector2.zero;
 private Vector2 _mousePos = Vector2.zero;
 private Type _type;
    
 private float _moveTime;
 
 private bool _enable;
 
 public enum Type
 {
  VERTICAL,
  HORIZONTAL
 }
 
 public ScrollData()
 {
  _type = Type.VERTICAL;
 }
 
 public ScrollData( Type type_)
 {
  _type = type_;
 }

 public Vector2 scrollVelocity
 {
  get{
   return _scrollVelocity;
  }
 }
 
 public void Init()
 {
  scrollPosition = Vector2.zero;
  _scrollVelocity = Vector2.zero;
 }
 
 public void OnScroll(Rect scrollRect)
 {
  if ( _enable )
  {
   Vector2 mousePos = Util.GetMousePos();
   
   if(Input.GetMouseButtonUp(0))
   {
    _scrollVelocity *= 0.2f;
    _enable = false;
   }
   else
   {
    // The offset moves opposite to the mouse because the delta is old minus new position. If the
    // pointer stays still for more than 0.1 seconds, the velocity is cleared so a release does not
    // fling.
    Vector2 scrollDelta = _mousePos - mousePos;
    
    if ( scrollDelta != Vector2.zero )
    {
     _scrollVelocity = scrollDelta;
     _moveTime = Time.time;
    }
    else if ( Time.time - _moveTime > 0.1f )
    {
     _scrollVelocity = Vector2.zero;
     _moveTime = Time.time;
    }
    
    _mousePos = mousePos;
    
    if ( _type == Type.VERTICAL)
    {
     scrollPosition.y += scrollDelta.y;
    }
    else
    {
     scrollPosition.x += scrollDelta.x;
    }
   }
  }
  else
  {
   if ( GUI.enabled && Input.GetMouseButtonDown(0) )
   {
    Vector2 mousePos = Util.GetMousePos();
    
    if ( scrollRect.Contains(mousePos) )
    {
     _mousePos = mousePos;
     _scrollVelocity = Vector2.zero;
     _moveTime = Time.time;
     
     _enable = true;
    }
   }
   
   // Inertia: each call adds the velocity on the scroll axis and keeps 96 percent of it, stopping
   // once its length is 1 or less. A 30-pixel last drag is cut to 6 on release, then adds 6, 5.76,
   // 5.53 and so on.
   if ( _scrollVelocity != Vector2.zero )
   {
    float magnitude = Vector2.Distance(Vector2.zero, _scrollVelocity );
    Vector2 normalized = _scrollVelocity.normalized;
    
    // 가속도를 줄여 다음 프레임의 좌표 설정
    if ( magnitude > 1 )
    {
     if ( _type == Type.VERTICAL)
     {
      scrollPosition.y += normalized.y * magnitude;
     }
     else
     {
      scrollPosition.x += normalized.x * magnitude;
     }
     
     _scrollVelocity *= 0.96f;
    }
    else
    {
     _scrollVelocity = Vector2.zero;
    }
   }
  }
 }
}
