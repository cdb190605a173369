/*
 * Holds one leaderboard entry filled from a server Msg, read in the message's fixed field order.
 * Friend entries may then swap the server name for a locally known one.
 */
using UnityEngine;

public class Ranker
{

 public uint rank_;
 public uint id_;
 public string name_;
 public string phone_key_;
 public byte lvl_;
 public uint score_;
 public byte avatar_;
 public byte national_flag_;
 
 public byte friend_type_;
 public string friend_key_;
 
 public Ranker()
 {
  rank_ = 0;
  id_ = 0;
  lvl_ = 1;
  score_ = 0;
  avatar_ = 0;
  phone_key_ = string.Empty;
  national_flag_ = (byte)0;
  
  friend_type_ = (byte)0;
  friend_key_ = string.Empty;
 }
 
 public void SetRankDataFromMsg(Msg msg)
 {
  rank_ = msg.GetUInt();
  id_ = msg.GetUInt();
  name_ = msg.GetString();
  lvl_ = msg.GetUInt8();
  national_flag_ = msg.GetUInt8();
  score_ = msg.GetUInt();
  avatar_ = msg.GetUInt8();
 }
 
 /// <summary>
 /// Reads the same leading fields as SetRankDataFromMsg, then a friend type and key. Type 1 looks
 /// the key up in Main.contacts and type 2 in the Facebook friend list. On a hit the name becomes
 /// that name cut to at most 12 characters, so a 15-character name keeps its first 12. Other types,
 /// or a missed lookup, keep the server name.
 /// </summary>
 public void SetFriendRankDataFromMsg(Msg msg)
 {
  rank_ = msg.GetUInt();
  id_ = msg.GetUInt();
  name_ = msg.GetString();
  lvl_ = msg.GetUInt8();
  national_flag_ = msg.GetUInt8();
  score_ = msg.GetUInt();
  avatar_ = msg.GetUInt8();
  friend_type_ = msg.GetUInt8();
  friend_key_ = msg.GetString();
  
  if (friend_type_ == 1)
  {
   if (Main.contacts.ContainsKey(friend_key_) == true)
   {
    string fixed_nick = Main.contacts[friend_key_];
    int fixed_length = Mathf.Min(fixed_nick.Length, 12);
    name_ = fixed_nick.Substring(0, fixed_length);
   }
  }
  else if (friend_type_ == 2)
  {
   if (FacebookManager.I.friendList.ContainsKey(friend_key_) == true)
   {
    string fixed_nick = FacebookManager.I.friendList[friend_key_].name;
    int fixed_length = Mathf.Min(fixed_nick.Length, 12);
    name_ = fixed_nick.Substring(0, fixed_length);
   }
  }
 }
 
 public void OnGUI()
 {
 }
}
