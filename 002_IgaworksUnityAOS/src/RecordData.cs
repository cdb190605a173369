/*
 * Caches a player's play records read from a Msg.
 */
using UnityEngine;

public class RecordData
{

 private int bestScore_;
 private int maxLink_;
 private int maxCombo_;
 private int maxPlayTime_;
 private int totalPlayCount_;
    
 public RecordData()
 {
 }
    
 public int bestScore
 {
  get {return bestScore_;}
 }
 public int maxLink
 {
  get {return maxLink_;}
 }
 public int maxCombo
 {
  get {return maxCombo_;}
 }
 public int maxPlayTime
 {
  get {return maxPlayTime_;}
 }
 public int totalPlayCount
 {
  get {return totalPlayCount_;}
 }

 /// <summary>
 /// Reads in wire order: one byte, two 32-bit values, then two 16-bit values. Under the default
 /// unchecked cast, 32-bit values above int.MaxValue become negative.
 /// </summary>
 public void SetRecordData(Msg msg)
 {
  maxLink_ = (int)msg.GetUInt8();
  bestScore_ = (int)msg.GetUInt32();
  totalPlayCount_ = (int)msg.GetUInt32();
  maxCombo_ = (int)msg.GetUInt16();
  maxPlayTime_ = (int)msg.GetUInt16();
 }
}
