/*
 * Base for dialogs that slide along region.y, with a short overshoot on open and a short wind-up
 * on close. SetMove sets the state and restarts the step timer. The subclass then calls
 * ProcessMove once per frame, which advances linear steps by Time.deltaTime. It returns the
 * current Move so the caller can act on OPEN_END or CLOSE_END.
 */
using UnityEngine;

public class GUIMoveBaseDlg
{
	public enum Move : int
	{
		STOP = 0,
		OPEN,
		OPEN_END,
		CLOSE,
		CLOSE_END,
	}
	
	public enum MoveType : int
	{
		UPDOWN = 0,
		DOWNUP = 1,
	}
	
	//--------
	
	protected float targetPos;
	
	protected MoveType moveType = MoveType.UPDOWN;
	
	protected Move move_;
	protected float moveTime;
	protected byte moveStep;
	
	//--------
	
	protected Rect region = new Rect(0, 0, 0, 0);
	/// <summary>
	/// Off-screen y where each UPDOWN open starts and each close ends; subclasses may replace it.
	/// </summary>
	protected float initPos = 720;
	
	protected float moveTimeValue = 1.0f;
	
	public Move move
	{
		get {return move_;}
	}
	
	/// <summary>
	/// UPDOWN with initPos 720, targetPos 610 and value 20 goes 720 → 590 in 0.3 s, → 620 in 0.1 s,
	/// → 610 in 0.05 s, then OPEN_END. DOWNUP starts at -region.height and mirrors this. Every
	/// duration is multiplied by moveTimeValue.
	/// </summary>
	protected virtual Move ProcessMove(float value = 20)
	{
		if (move == Move.OPEN)
		{
			float r0, r1, r2, rot0Pos, targetPos0,
					rot1Pos, rot2Pos;
			if (moveType == MoveType.UPDOWN)
			{
				r0 = (targetPos - value) - initPos;
				r1 = value * 1.5f;
				r2 = -(value * 0.5f);
				
				targetPos0 = initPos;
				rot0Pos = initPos+r0;
				
				rot1Pos = rot0Pos+r1;
				rot2Pos = rot1Pos+r2;
			}
			else
			{
				r0 = (targetPos + value) + region.height;
				r1 = -(value * 1.5f);
				r2 = (value * 0.5f);
				
				targetPos0 = -region.height;
				rot0Pos = targetPos0+r0;
				
				rot1Pos = rot0Pos+r1;
				rot2Pos = rot1Pos+r2;
			}
			
			// enter
			moveTime += Time.deltaTime;
			switch (moveStep)
			{
				case 0:
					var t0 = moveTime / (0.3f*moveTimeValue);
					// Once a step's time is up, the position snaps to the step's end, moveTime
					// restarts at zero and the next step begins on the following frame.
					if (t0 < 1) {
						region.y = targetPos0 + (r0 * t0);
					} else {
						region.y = rot0Pos;
						
						moveTime = 0;
						moveStep++;
					}
					break;
				case 1:
					t0 = moveTime / (0.1f*moveTimeValue);
					if (t0 < 1) {
						region.y = rot0Pos + (r1 * t0);
					} else {
						region.y = rot1Pos;
						
						moveTime = 0;
						moveStep++;
					}
					break;
				case 2:
					t0 = moveTime / (0.05f*moveTimeValue);
					if (t0 < 1) {
						region.y = rot1Pos + (r2 * t0);
					} else {
						region.y = rot2Pos;
						
						SetMove(Move.OPEN_END);
					}
					break;
			}
		}
		else if (move == Move.CLOSE)
		{
			// Closing first moves by value against the exit direction for 0.1 s, then to the
			// off-screen start in 0.3 s; UPDOWN with the numbers above goes 610 → 590 → 720.
			float r0, r1, r2, targetPos2, targetPos1;
			if (moveType == MoveType.UPDOWN)
			{
				r0 = -value;
				r1 = initPos - (targetPos + r0);
				r2 = targetPos;
				
				targetPos1 = targetPos+r0;
				targetPos2 = initPos;
			}
			else
			{
				r0 = value;
				r1 = -((targetPos + r0) + region.height);
				r2 = targetPos;
				
				targetPos1 = targetPos+r0;
				targetPos2 = -region.height;
			}
			
			// exit
			moveTime += Time.deltaTime;
			switch (moveStep)
			{
				case 0:
					float t0 = moveTime / (0.1f*moveTimeValue);
					if (t0 < 1) {
						region.y = targetPos + (r0 * t0);
					} else {
						region.y = (targetPos1);
						
						moveTime = 0;
						moveStep++;
					}
					break;
				case 1:
					t0 = moveTime / (0.3f*moveTimeValue);
					if (t0 < 1) {
						region.y = (targetPos1) + (r1 * t0);
					} else {
						region.y = targetPos2;
						
						SetMove(Move.CLOSE_END);
					}
					break;
			}
		
		}
		
		return move;
	}
	
	public void SetMove(Move moveState)
	{
		// On CLOSE_END a dialog turns itself off, and Enable(false) asks for CLOSE again: that
		// close is already over, so the dialog stops instead of sliding out once more.
		if (moveState == Move.CLOSE && move_ == Move.CLOSE_END)
			moveState = Move.STOP;
		move_ = moveState;
		
		moveTime = 0;
		moveStep = 0;
		
		OnSetMove(moveState);
	}
	
	protected virtual void OnSetMove(Move moveState)
	{
	}
}
