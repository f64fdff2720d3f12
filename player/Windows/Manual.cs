// Mod_Manual: the fight manual window (BUIManualWindow) as its prefab would hold it: title, linked text, page count,
// left/right/return buttons (BUIManualWindow wires them in Awake) and one illustration page per text page.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class ManualWindow
    {
        /// <summary>Illustration pages per manual, in manual id order (BFightManualInfo: manual 1 pages 0-2, manual 2 pages 0-1).</summary>
        static readonly int[] AtlasPages = { 3, 2 };

        public static BUIManualWindow Build()
        {
            return MainScene.Window<BUIManualWindow>("Mod_Manual", w =>
            {
                Transform t = w.transform;
                w.FightManualTitleTex = Player.Build.Text("FightManualTitleTex", t, "");
                w.FightManualTex = Player.Build.Ui<LinkImageText>("FightManualTex", t);
                w.PageInfoTex = Player.Build.Text("PageInfoTex", t, "");
                w.ScrollLeftBtn = Player.Build.Button("ScrollLeftBtn", t, "<", null);
                w.ScrollRightBtn = Player.Build.Button("ScrollRightBtn", t, ">", null);
                w.ReturnBtn = Player.Build.Button("ReturnBtn", t, "Return", null);
                w.Mod_SE_NormalBt = Sounds.Effect("SE_NormalBt");
                w.Mod_SE_ReturnBt = Sounds.Effect("SE_ReturnBt");
                w.AtlasGo = Player.Build.Ui("AtlasGo", t);
                for (int m = 0; m < AtlasPages.Length; m++)
                {
                    Transform atlas = Player.Build.Ui<BUIManualAtlasInfo>("Atlas" + (m + 1), w.AtlasGo.transform).transform;
                    for (int p = 0; p < AtlasPages[m]; p++)
                        Player.Build.Ui("Page" + p, atlas, typeof(Image), typeof(BUIManualAtlasPage));
                }
            });
        }
    }
}
