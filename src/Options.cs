/*
 * Builds the mod's settings: four on/off switches, each with a default, plus a single "General"
 * options tab that shows a translated label and checkbox for each switch. The switches are static
 * fields that are only filled in when an Options instance is constructed, so reading them before
 * that instance exists finds them null. The plugin's per-frame player hook and its beam-animation
 * patch read their Value on every call, so changes apply without a restart.
 */
using Menu.Remix.MixedUI;
using UnityEngine;

namespace GameTweaks_melraria
{
    internal class Options : OptionInterface
    {
        public static Configurable<bool> RetrieveSlugFix;

        public static Configurable<bool> DontEatDeadSlugs;

        public static Configurable<bool> StraightUpOnBeams;

        public static Configurable<bool> FixQuarterFood;

        /// <summary>
        /// Binding in the constructor fills every static switch at once: three default to on, and
        /// StraightUpOnBeams defaults to off.
        /// </summary>
        public Options()
        {
            RetrieveSlugFix = config.Bind("RetrieveSlugFix", true);
            DontEatDeadSlugs = config.Bind("DontEatDeadSlugs", true);
            StraightUpOnBeams = config.Bind("StraightUpOnBeams", false);
            FixQuarterFood = config.Bind("FixQuarterFood", true);
        }

        public override void Initialize()
        {
            base.Initialize();
            var translator = RWCustom.Custom.rainWorld.inGameTranslator;
            // Rows are laid out top-down, with y = top - topMargin - offset. The first row sits at
            // 600 - 50 - 50 = 500, and each later row is 50 lower (450, 400, 350).
            var topMargin = 50f;
            var labelX = 20f;
            var checkBoxX = 200f;
            var top = 600f;
            // Tabs must be assigned before Tabs[0].AddItems is called below, or the indexing has
            // nothing to add to.
            Tabs = new OpTab[]
            {
                new OpTab(this, "General")
            };
            // One description string serves as the tooltip for both the label and the checkbox of
            // its row.
            var description = "Stops the slugcat on back from being retrieved when Spearmaster is pulling out a spear";
            var offset = 50f;
            Tabs[0].AddItems(
                new OpLabel(labelX, top - topMargin - offset, translator.Translate("Spearmaster SlugOnBack fix"))
                {
                    description = translator.Translate(description)
                },
                new OpCheckBox(RetrieveSlugFix, new Vector2(checkBoxX, top - topMargin - offset))
                {
                    description = translator.Translate(description)
                });
            description = "Disable the body wiggling when getting up on horizental beams";
            // The offset grows by 50 before each new row so that rows don't overlap.
            offset += 50f;
            Tabs[0].AddItems(
                new OpLabel(labelX, top - topMargin - offset, translator.Translate("Straight up on beams"))
                {
                    description = translator.Translate(description)
                },
                new OpCheckBox(StraightUpOnBeams, new Vector2(checkBoxX, top - topMargin - offset))
                {
                    description = translator.Translate(description)
                });
            description = "Slugbase characters will not eat dead players if enabled";
            offset += 50f;
            Tabs[0].AddItems(
                new OpLabel(labelX, top - topMargin - offset, translator.Translate("Don't eat dead slugs"))
                {
                    description = translator.Translate(description)
                },
                new OpCheckBox(DontEatDeadSlugs, new Vector2(checkBoxX, top - topMargin - offset))
                {
                    description = translator.Translate(description)
                });
            description = "Fix slugbase character's diet multiplier for corpses in other campaigns";
            offset += 50f;
            Tabs[0].AddItems(
                new OpLabel(labelX, top - topMargin - offset, translator.Translate("Slugbase diet fix"))
                {
                    description = translator.Translate(description)
                },
                new OpCheckBox(FixQuarterFood, new Vector2(checkBoxX, top - topMargin - offset))
                {
                    description = translator.Translate(description)
                });
        }
    }
}
