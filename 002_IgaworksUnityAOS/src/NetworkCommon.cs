/** Home of the namespace that GUIRankTabDlg.cs names in a using directive; nothing in it is used. */
namespace NetworkCommon
{
}
