/*
 * Serializable enumeration of timeline gridline kinds: row, tier column and title lines, page
 * breaks, date markers and the border.
 */
using System;

namespace Velrotor.PM.Controls.Timeline
{
	[Serializable()]
	public enum TimelineGridline
	{
		GridRows,
		BarRows,
		MiddleTierColumn,
		BottomTierColumn,
		CurrentDate,
		SheetRows,
		SheetColumns,
		TitleVertical,
		TitleHorizontal,
		PageBreak,
		ProjectStart,
		ProjectFinish,
		StatusDate,
		TopTierColumn,
		Border
	}
}
