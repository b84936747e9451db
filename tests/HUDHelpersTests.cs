/*
 * Checks that the HUD helpers spawn floating text on the canvas with the style, prefix and suffix
 * of the matching flow type, and that nothing shows without a canvas. Each test builds a canvas
 * and a creature at (1, 2, 3), replaces the flow-type rows, calls a helper and reads the printed
 * SpawnSpriteText line.
 */
using System.Collections.Generic;
using ConfigData;
using CSGUI;
using GameLogic;
using Helpers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HUDHelpersTests : SceneTest
    {
        private Creature m_creature;
        private Dictionary<int, hud_flowtypeconfig> m_rows = GameState.SkillControl.flowtypeconfig.GetData();

        public HUDHelpersTests()
        {
            Make("HUD").AddComponent<CSGUIHUDTextCanvas>();
            m_creature = Make("Creature").AddComponent<Creature>();
            m_creature.transform.position = new Vector3(1, 2, 3);
            m_rows.Clear();
            m_rows[1] = new hud_flowtypeconfig { id = 1, bit = 1 };
            // Rows 2 and 3 share bit 4 and special type 5, so a lookup that stops at the first
            // match picks row 2, which wraps the text, while row 3 only prefixes it.
            m_rows[2] = new hud_flowtypeconfig { id = 2, bit = 4, modify = { "<", ">" }, SpecialType = 5 };
            m_rows[3] = new hud_flowtypeconfig { id = 3, bit = 4, modify = { "+" }, SpecialType = 5 };
        }

        [Fact]
        public void DamageIsNegatedAndStyledByTheFirstConfigWhoseBitMatches()
        {
            HUDHelpers.FloatTextEntity(4, 150, Vector3.zero, m_creature);
            // Row 2 gives style 2 and wraps the negated amount; the position is the creature's,
            // raised by 0.5 on y.
            Assert.Contains("SpawnSpriteText 2 (1, 2.5, 3) \"<-150>\" (0, 0, 0) 0", Output);

            HUDHelpers.FloatTextEntity(8, 150, Vector3.zero, m_creature);
            // Type 8 matches no row, so the text has style 0 and no wrapping.
            Assert.Contains("SpawnSpriteText 0 (1, 2.5, 3) \"-150\"", Output);
        }

        [Fact]
        public void OneModifyEntryIsAPrefix()
        {
            HUDHelpers.SimpleFloatTextEntityEx(3, m_creature, "7", Vector3.zero);
            Assert.Contains("\"+7\"", Output);
        }

        [Fact]
        public void SpecialTypeShowsTheFirstMatchingConfigWithEmptyText()
        {
            HUDHelpers.FloatTextEntityBySpecialType(5, m_creature);
            Assert.Equal("SpawnSpriteText 2 (1, 2.5, 3) \"\" (0, 0, 0) 0", Output.Trim());
        }

        [Fact]
        public void WithNoCanvasNothingIsShown()
        {
            CSGUIHUDTextCanvas.Instance = null;
            HUDHelpers.SimpleFloatTextEntity(1, m_creature, "7", Vector3.zero);
            Assert.Equal("", Output);
        }

        [Fact]
        public void TesterSpawnsOnceASecondAndTestAgainRestartsTheLoop()
        {
            var tester = m_creature.gameObject.AddComponent<HUDHelpersTester>();
            tester.which = 9;
            m_creature.gameObject.SendMessage("Test");
            PlayerLoop.RunFrame(0.5f);
            m_creature.gameObject.SendMessage("Test");
            for (int i = 0; i < 4; ++i)
            {
                PlayerLoop.RunFrame(0.5f);
            }
            // The second Test, sent half a second in, restarts the loop, so over the 2.5 s run
            // exactly two spawns of style 9 are expected.
            Assert.Equal(2, Output.Split("SpawnSpriteText 9 (1, 2.5, 3) \"123456\"").Length - 1);
        }
    }
}
