/*
 * Shows a score as right-aligned, comma-separated digit sprites at 60 percent scale. width_ is
 * measured once at construction; UpdateScore does not change it.
 */
using UnityEngine;

public class Score
{
 float width_;
 TexNumber number_;
 
 public Score(float x, float y, int number = 0)
 {
  number_ = new TexNumber(x, y, "score-digit", TextAlign.RIGHT);
  number_.SetNumber(number);
  number_.EnableComma();
  
  number_.SetScale(0.6f, 0.6f);
  
  width_ = 0;
  width_ += number_.GetWidth();
 }
 
 public void Cleanup()
 {
  if (number_ != null)
  {
   number_.Cleanup();
   number_ = null;
  }
 }
 
 public void UpdateScore(int number)
 {
  number_.SetNumber(number);
 }
}
