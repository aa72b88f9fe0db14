///////////////////////////////////////////////////////////////////////////////
// 列挙型定義
///////////////////////////////////////////////////////////////////////////////
using Geometry;
using RaltaTra.pre.LorbeVex.Data;

namespace RaltaTra.pre.LorbeVex.UI {
	///////////////////////////////////////////////////////////////////////////
	// 各種列挙型宣言
	public enum DataViewModes {
		Visible,    // 通常表示
		InVisible,  // 非表示
		Follow,     // 追従表示
		Highlight	// ハイライト表示
	} //--- DataViewModes
	/// <summary>
	/// Kinds of command-history change: a command was recorded, or a step was undone or redone.
	/// </summary>
	public enum CommandEventTypes {
		CommandAdded,
		Undo,
		Redo
	} //--- CommandEventTypes
	/// <summary>
	/// Three check modes selectable as values; their handling is defined where CheckModes is
	/// consumed.
	/// </summary>
	public enum CheckModes {
		Standard,
		Precise,
		Law
	} //--- CheckModes
}
