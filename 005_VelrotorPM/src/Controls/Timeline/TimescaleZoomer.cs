/*
 * Holds two fixed tables of timescale zoom levels. One has seven one-tier levels from Hour to
 * Year, and the other has ten three-tier levels from 15 minutes up to decades. Label formats are
 * read from resources when the zoomer is constructed. Zoom clamps an index, rejects levels outside
 * the timeline's allowed unit range, and copies that level's units, counts and formats onto the
 * timeline's tiers. It also snaps the start date to the bottom unit. CreateNewTier matches the
 * current top tier against the three-tier table to decide what the next tier up should be.
 */
using System;
using Velrotor.Collections;
using Velrotor.PM.Model;
using Velrotor.PM.Model.Time;

namespace Velrotor.PM.Controls.Timeline
{
    internal partial class TimescaleZoomer
    {
        /// <summary>
        /// In the three-tier table, index 3 is the Day, Week, Month level.
        /// </summary>
        public const int DEFAULT_ZOOM_INDEX = 3;
        private const int YEARS_PER_DECADE = 10;

        /// <summary>
        /// Each table is built once per zoomer and only read afterwards.
        /// </summary>
        private TiersZoomSettingCollection oneTierSetting;
        private TiersZoomSettingCollection threeTierSetting;
        private GTimeline timeline;

        public TimescaleZoomer(GTimeline timeline)
        {
            this.timeline = timeline;
            oneTierSetting = CreateOneTierSetting();
            threeTierSetting = CreateThreeTierSetting();
        }

        private TiersZoomSettingCollection CreateThreeTierSetting()
        {
            TiersZoomSettingCollection setting = new TiersZoomSettingCollection();

            // 15 minute, Hour, Day
            TiersZoomSetting newSetting;
            setting.Add(newSetting = new TiersZoomSetting());
            // Tier counts left unset stay at 1.
            newSetting.BottomTier.Count = 15;
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 0, 0);
            newSetting.BottomTier.Unit = TimeUnit.Minute;
            newSetting.MiddleTier.Count = 1;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 0, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Hour;
            newSetting.TopTier.Count = 1;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 0, 2);
            newSetting.TopTier.Unit = TimeUnit.Day;

            // 2 hour, Day, Week
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.Count = 2;
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 1, 0);
            newSetting.BottomTier.Unit = TimeUnit.Hour;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 1, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Day;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 1, 2);
            newSetting.TopTier.Unit = TimeUnit.Week;

            // 6 hour, Day, Week
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.Count = 6;
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 2, 0);
            newSetting.BottomTier.Unit = TimeUnit.Hour;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 2, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Day;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 2, 2);
            newSetting.TopTier.Unit = TimeUnit.Week;

            // Day, Week, Month
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 3, 0);
            newSetting.BottomTier.Unit = TimeUnit.Day;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 3, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Week;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 3, 2);
            newSetting.TopTier.Unit = TimeUnit.Month;

            // Week, Month, Quarter
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.Count = 1;
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 4, 0);
            newSetting.BottomTier.Unit = TimeUnit.Week;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 4, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Month;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 4, 2);
            newSetting.TopTier.Unit = TimeUnit.Quarter;
            // This level's bottom tier is sized 2.5 times the default. The next level uses the
            // same units at size 1.
            newSetting.Size = 2.50;

            // Week, Month, Quarter
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 5, 0);
            newSetting.BottomTier.Unit = TimeUnit.Week;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 5, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Month;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 5, 2);
            newSetting.TopTier.Unit = TimeUnit.Quarter;

            // Month, Quarter, Year
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 6, 0);
            newSetting.BottomTier.Unit = TimeUnit.Month;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 6, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Quarter;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 6, 2);
            newSetting.TopTier.Unit = TimeUnit.Year;

            // 2 month, Half, Year
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.Count = 2;
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 7, 0);
            newSetting.BottomTier.Unit = TimeUnit.Month;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 7, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Half;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 7, 2);
            newSetting.TopTier.Unit = TimeUnit.Year;

            // Quarter, Year, 5 Year
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 8, 0);
            newSetting.BottomTier.Unit = TimeUnit.Quarter;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 8, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Year;
            newSetting.TopTier.Count = 5;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 8, 2);
            newSetting.TopTier.Unit = TimeUnit.Year;

            // Half, Year, 10 Year
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 9, 0);
            newSetting.BottomTier.Unit = TimeUnit.Half;
            newSetting.MiddleTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 9, 1);
            newSetting.MiddleTier.Unit = TimeUnit.Year;
            // The top tier of the last level groups ten years.
            newSetting.TopTier.Count = YEARS_PER_DECADE;
            newSetting.TopTier.LabelFormat = LabelFormatHelper.GetLabelFormat(3, 9, 2);
            newSetting.TopTier.Unit = TimeUnit.Year;

            return setting;
        }

        private TiersZoomSettingCollection CreateOneTierSetting()
        {
            TiersZoomSettingCollection setting = new TiersZoomSettingCollection();

            // Hour
            TiersZoomSetting newSetting;
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 0, 0);
            newSetting.BottomTier.Unit = TimeUnit.Hour;

            // Day
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 1, 0);
            newSetting.BottomTier.Unit = TimeUnit.Day;

            // Week
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 2, 0);
            newSetting.BottomTier.Unit = TimeUnit.Week;

            // Month
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 3, 0);
            newSetting.BottomTier.Unit = TimeUnit.Month;

            // Quarter
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 4, 0);
            newSetting.BottomTier.Unit = TimeUnit.Quarter;

            // Half
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 5, 0);
            newSetting.BottomTier.Unit = TimeUnit.Half;

            // Year
            setting.Add(newSetting = new TiersZoomSetting());
            newSetting.BottomTier.LabelFormat = LabelFormatHelper.GetLabelFormat(1, 6, 0);
            newSetting.BottomTier.Unit = TimeUnit.Year;

            return setting;
        }

        /// <summary>
        /// Copies unit, count and label format from one table entry onto a live tier. Size is set
        /// separately, by Zoom.
        /// </summary>
        private void ApplyTierSetting(TimescaleTier tier, TierZoomSetting setting)
        {
            tier.Unit = setting.Unit;
            tier.Count = setting.Count;
            tier.TextFormat = setting.LabelFormat;
        }

        // Zooms the timeline scale. The zoom index is clamped to the supported range.
        // Returns false if the bottom tier unit of that zoom level is outside the allowed zoom range.

        internal bool Zoom(ref int zoomIndex)
        {
            // The index is clamped to the table's range: 0 to 6 for one tier, and 0 to 9
            // otherwise.
            int zi = zoomIndex;
            TiersZoomSetting setting;
            if (timeline.TimescaleTierCount == 1)
            {
                if (zi < 0) zi = 0;
                if (zi > 6) zi = 6;
                setting = oneTierSetting[zi];
            }
            else
            {
                // Any tier count other than 1 uses the three-tier table. Only the first
                // TimescaleTierCount entries are applied.
                if (zi < 0) zi = 0;
                if (zi > 9) zi = 9;
                setting = threeTierSetting[zi];
            }

            // TimeUnit values are compared by enum order. A rejected level leaves zoomIndex and
            // the timeline unchanged.
            if (setting.BottomTier.Unit < timeline.TimescaleMinimumZoom)
                return false;
            if (setting.BottomTier.Unit > timeline.TimescaleMaximumZoom)
                return false;

            // The caller's index is updated only on success, and it may differ from the requested
            // one after clamping.
            zoomIndex = zi;
            for (int i = 0; i < timeline.TimescaleTierCount; i++)
                ApplyTierSetting(timeline.TimescaleTiers[i], setting.Tiers[i]);
            // Size is read from the level's bottom-tier size and applies only to the bottom tier.
            timeline.BottomTier.Size = setting.Size;
            // The start date is moved back to the start of the new bottom unit, so the first cell
            // begins on a unit boundary.
            timeline.StartDate = timeline.Calendar.GetStart(timeline.StartDate, timeline.BottomTier.Unit);

            return true;
        }

        /// <summary>
        /// Builds the tier that sits above the current top tier. It throws if three tiers already
        /// exist, or if no three-tier level has the current top tier's unit at that position.
        /// </summary>
        internal TimescaleTier CreateNewTier()
        {
            if (timeline.TimescaleTierCount == 3)
                throw new InvalidOperationException();

            TimescaleTier tier = new TimescaleTier();

            TimescaleTier topTier = timeline.TimescaleTiers[timeline.TimescaleTierCount - 1];
            TiersZoomSetting setting = null;
            foreach (TiersZoomSetting zoomSetting in this.threeTierSetting)
            {
                TierZoomSetting topTierSetting = zoomSetting.Tiers[timeline.TimescaleTierCount - 1];
                if (topTierSetting.Unit == topTier.Unit)
                {
                    // The first level with a matching unit is taken, and a later one replaces it
                    // if its count also matches. For a one-tier Week timeline with count 1, levels
                    // 4 and 5 both match, so level 5 is chosen and the new tier is Month.
                    if (setting == null || (topTierSetting.Count == topTier.Count))
                        setting = zoomSetting;
                }
            }
            if (setting == null)
                throw new InvalidOperationException();

            // The entry one position above the current top supplies the new tier.
            TierZoomSetting tierSetting = setting.Tiers[timeline.TimescaleTierCount];
            ApplyTierSetting(tier, tierSetting);

            return tier;
        }

        #region Nested class: TierZoomSetting

        /// <summary>
        /// Unit, count and label format for one tier of a zoom level. Count defaults to 1.
        /// </summary>
        private class TierZoomSetting
        {
            internal int Count;
            internal TimeUnit Unit;
            internal string LabelFormat;

            internal TierZoomSetting()
            {
                Count = 1;
            }
        }

        #endregion

        #region Nested class: TiersZoomSetting

        /// <summary>
        /// One zoom level: three tier entries, indexed from bottom to top, plus a size for the
        /// bottom tier that defaults to 1.
        /// </summary>
        private class TiersZoomSetting
        {
            internal TierZoomSetting[] Tiers;
            internal double size; // Bottom tier size

            internal TiersZoomSetting()
            {
                // All three entries always exist, so the one-tier table can set only BottomTier
                // and leave the rest at their defaults.
                Tiers = new TierZoomSetting[3];
                Tiers[0] = new TierZoomSetting();
                Tiers[1] = new TierZoomSetting();
                Tiers[2] = new TierZoomSetting();
                size = 1;
            }

            internal double Size
            {
                get { return size; }
                set { size = value; }
            }

            internal TierZoomSetting BottomTier
            {
                get { return Tiers[0]; }
            }

            internal TierZoomSetting MiddleTier
            {
                get { return Tiers[1]; }
            }

            internal TierZoomSetting TopTier
            {
                get { return Tiers[2]; }
            }
        }

        #endregion

        #region Inner collection class: TiersZoomSettingCollection

        /// <summary>
        /// An ordered list of zoom levels, in which the position is the zoom index.
        /// </summary>
        private class TiersZoomSettingCollection : CollectionBase<TiersZoomSetting>
        {
            public TiersZoomSettingCollection()
            {
            }
        }

        #endregion
    }
}
