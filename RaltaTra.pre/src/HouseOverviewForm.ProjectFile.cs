/*
 * Copies a house-overview survey between the form's controls and an XML project file, and manages
 * the work folder and the encrypted backup written when the form closes. LoadDoc walks the
 * Overview child nodes and sets each control by tag name. Get_RootOverview writes the same
 * controls back under matching tag names, so a file saved here reloads into the same selections.
 * SaveAll gathers that overview, the two damage forms, the precision weight and comment forms and
 * the CAD state into one XML document. The closing handler saves that document to a temporary
 * file, encrypts it into backupPath and deletes the temporary file, so a work folder must be set
 * first.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Linq;

using RaltaTra.pre.LorbeVex;
using RaltaTra.pre.LorbeVex.Data;
using JallelixClass;
using ChangeMyFile;


namespace RaltaTra.pre
{
    public partial class HouseOverviewForm : Form
    {
        /// <summary>
        /// Applies every node in nodelist to the matching control and returns string.Empty on
        /// success. If any step throws, it returns the tag name being handled, leaves the controls
        /// set so far as they are, and skips the ground-state rebuild and precise-method refresh
        /// that follow the loop. Tags are handled in document order, so when two tags drive one
        /// control, such as DiagnosisType and CalcMethod or roofType and cb_roofType, the later one
        /// wins. Unknown tags are ignored.
        /// </summary>
        private string LoadDoc(System.Xml.XmlNodeList nodelist)
        {
            // Defaults to true, so a file without an rb_WeakGround10 tag rebuilds the ground key
            // with the 1.0 factor rather than 1.5.
            bool rb_WeakGround10 = true;
            // -100 marks GeoType as absent; only a positive class is used to rebuild the
            // ground-state key after the loop.
            int geoClass = -100;
            // Holds the raw combx_GroundState text so the key can be rebuilt when that text
            // matches no item.
            string str = string.Empty;
            // Must be set by cb_UserShortEdge before the tb_SEdge2 tags are reached, because those
            // cases test it inside the same loop; a tag that comes earlier is ignored.
            bool useShort = false;
            // Declared outside the try block so the catch can still return the tag that failed.
            string tagName = string.Empty;


            
            try
            {
                foreach (System.Xml.XmlNode node in nodelist)
                {
                    tagName = node.Name;
                    string val = node.InnerText;
                    int num;
                    switch (tagName)
                    {
                        // The stored number swaps 1 and 2 to get the combo index: "0" selects
                        // index 0, "1" selects index 2 and "2" selects index 1.
                        case "DiagnosisType":
                            {
                                num = int.Parse(val);
                                if (num == 1) num = 2;
                                else if (num == 2) num = 1;
                                this.navigation.cb_CalcMethod.SelectedIndex = num;
                            }
                            break;
                        // Matches substrings of the method text that Get_RootOverview writes. Any
                        // text matching none of them clears the selection to -1.
                        case "CalcMethod":
                            if (val.Contains("一般"))
                                this.navigation.cb_CalcMethod.SelectedIndex = 0;
                            else if(val.Contains("Ai"))
                                this.navigation.cb_CalcMethod.SelectedIndex = 2;
                            else if(val.Contains("精算法"))
                                this.navigation.cb_CalcMethod.SelectedIndex = 1;
                            else
                                this.navigation.cb_CalcMethod.SelectedIndex = -1;
                            break;
                        case "BuildedType":
                            {
                                num = int.Parse(val);
                                this.cb_BuildingAge.SelectedIndex = num;
                            }
                            break;
                        // The file stores the story count, which starts at 1, and the combo index
                        // starts at 0, so "2" selects index 1.
                        case "Story":
                            {
                                num = int.Parse(val);
                                this.cb_Story.SelectedIndex = num - 1;
                            }
                            break;
                        // Matches the exact text; anything other than the two named texts selects
                        // index 2.
                        case "roofType":
                            {
                                if (val == "軽い建物")
                                    num = 0;
                                else if (val == "重い建物")
                                    num = 1;
                                else
                                    num = 2;
                                this.cb_ArchType.SelectedIndex = num;
                            }
                            break;
                        case "cb_roofType":
                            {
                                num = int.Parse(val);
                                this.cb_ArchType.SelectedIndex = num;
                            }
                            break;
                        // The comparison is case-insensitive: "True" selects index 1 and any other
                        // text selects 0.
                        case "chbx_MixedRCorS":
                            this.cb_MixedRCorS.SelectedIndex = (val.ToLower() == "true" ? 1 : 0);
                            break;
                        case "cb_MixedRCorS":
                            num = int.Parse(val);
                            this.cb_MixedRCorS.SelectedIndex = num;
                            break;
                        // This mapping is the reverse of the one above: "true" selects index 0 and
                        // any other text selects 1.
                        case "chbx_StairWellOver4m":
                            this.cb_StairWellOver4m.SelectedIndex = (val.ToLower() == "true" ? 0 : 1);
                            break;
                        case "cb_StairWellOver4m":
                            num = int.Parse(val);
                            this.cb_StairWellOver4m.SelectedIndex = num;
                            break;
                        // Only recorded here; it is used after the loop, where it chooses 1.0 or
                        // 1.5 in the rebuilt ground-state key.
                        case "rb_WeakGround10":
                            rb_WeakGround10 = (val.ToLower() == "true");
                            break;
                        case "BaseSpec":
                            num = int.Parse(val);
                            break;
                        case "FloorSpec":
                            num = int.Parse(val);
                            this.cb_FloorSpec.SelectedIndex = num - 1;
                            break;
                        case "cb_FloorSpec":
                            //床仕様
                            num = int.Parse(val);
                            this.cb_FloorSpec.SelectedIndex = num;
                            break;
                        // Indexes of 2 and above are clamped to 2, so a stored 3 selects index 2.
                        case "JointSpec":
                            //柱壁接合
                            num = int.Parse(val);
                            if (num >= 2) num = 2;
                            this.cb_JointSpec.SelectedIndex = num;
                            break;
                        // Kept for the ground-state rebuild after the loop; int.Parse throws on
                        // non-numeric text, which ends the load with this tag name.
                        case "GeoType":
                            geoClass = int.Parse(val);
                            break;
                        // Items.IndexOf returns -1 when the saved text is not in the list, which
                        // clears the selection instead of throwing.
                        case "combx_AreaCoefficientZ":
                            num = combx_AreaCoefficientZ.Items.IndexOf(val);
                            combx_AreaCoefficientZ.SelectedIndex = num;
                            break;
                        case "combx_EraName":
                            num = combx_EraName.Items.IndexOf(val);
                            combx_EraName.SelectedIndex = num;
                            break;
                        case "combx_YearBuilded":
                            num = combx_YearBuilded.Items.IndexOf(val);
                            combx_YearBuilded.SelectedIndex = num;
                            break;
                        case "tb_RoofSpec":
                            tb_RoofSpec.Text = val.Trim();
                            break;
                        case "tb_IWallSpec":
                            tb_IWallSpec.Text = val.Trim();
                            break;
                        case "tb_OWallSpec":
                            tb_OWallSpec.Text = val.Trim();
                            break;
                        // This tag and tb_RoofSpec both fill the same roof text box.
                        case "combx_RoofSpec":
                            tb_RoofSpec.Text = val.Trim();
                            break;
                        // Splits a combined wall description into outer and inner wall texts; the
                        // first matching substring wins, and text matching none of the five leaves
                        // both boxes unchanged.
                        case "combx_WallSpec":
                            if (val.Contains("サイディング外壁＋ボード内壁"))
                            {
                                this.tb_OWallSpec.Text = "サイディング壁";
                                this.tb_IWallSpec.Text = "ボード壁";
                            }
                            else if (val.Contains("タイル仕上げ外壁+ボード内壁"))
                            {
                                this.tb_OWallSpec.Text = "タイル仕上げ壁";
                                this.tb_IWallSpec.Text = "ボード壁";
                            }
                            else if (val.Contains("ラスモルタル外壁＋ボード内壁"))
                            {
                                this.tb_OWallSpec.Text = "ラスモルタル壁";
                                this.tb_IWallSpec.Text = "ボード壁";
                            }
                            else if (val.Contains("土塗外壁＋ボード内壁"))
                            {
                                this.tb_OWallSpec.Text = "土塗壁";
                                this.tb_IWallSpec.Text = "ボード壁";
                            }
                            else if (val.Contains("土塗壁（外壁・内壁とも）"))
                            {
                                this.tb_OWallSpec.Text = "土塗壁";
                                this.tb_IWallSpec.Text = "土塗壁";
                            }
                                break;

                        case "combx_SnowDepth":
                            num = combx_SnowDepth.Items.IndexOf(val);
                            combx_SnowDepth.SelectedIndex = num;
                            break;
                        // A name that FindByName does not resolve, or that resolves to the "倍率なし"
                        // entry, falls back to index 0 instead of selecting that entry.
                        case "combx_FloorPlane":
                            var fd = DiaphragmSpec.FindByName(val);
                            if (fd != null && fd.Name != "倍率なし")
                                combx_FloorPlane.SelectedItem = fd;
                            else
                            {
                                combx_FloorPlane.SelectedIndex = 0;
                            }
                            break;

                        case "combx_RoofPlane":
                            var rp = DiaphragmSpec.FindByName(val);
                            if (rp != null && rp.Name != "倍率なし")
                                combx_RoofPlane.SelectedItem = rp;
                            else
                            {
                                combx_RoofPlane.SelectedIndex = 0;
                            }
                            break;
                        case "combx_BracePlane":

                            var bp = DiaphragmSpec.FindByName(val);
                            if (bp != null && bp.Name != "倍率なし")
                                combx_BracePlane.SelectedItem = bp;
                            else
                            {
                                combx_BracePlane.SelectedIndex = 0;
                            }
                            break;

                        case "combx_KoyauraProjectedArea_1F":
                            num = combx_KoyauraProjectedArea_1F.Items.IndexOf(val);
                            combx_KoyauraProjectedArea_1F.SelectedIndex = num;
                            break;
                        case "combx_KoyauraProjectedArea_2F":
                            num = combx_KoyauraProjectedArea_2F.Items.IndexOf(val);
                            combx_KoyauraProjectedArea_2F.SelectedIndex = num;
                            break;

                        // The text is kept in str as well, so the key can be rebuilt after the
                        // loop if this lookup returns -1.
                        case "combx_GroundState":
                            str = val;
                            num = cb_GroundState.Items.IndexOf(val);
                            cb_GroundState.SelectedIndex = num;
                            break;
                        case "combx_GeoState":
                            num = cb_GeoState.Items.IndexOf(val);
                            cb_GeoState.SelectedIndex = num;
                            break;
                        case "combx_BaseState":
                            num = cb_BaseState.Items.IndexOf(val);
                            cb_BaseState.SelectedIndex = num;
                            break;
                        // Converts a height in metres to a combo index in centimetres, with 0 to
                        // 140 allowed. Text that does not parse as a number, or a negative height,
                        // clears the selection. A height above 140 shows a warning and also clears
                        // it.
                        case "mtbx_KoyauraInnerHeight_1F":
                            double height = 0.0;
                            if (double.TryParse(val, out height))
                            {
                                // The cast truncates toward zero; for example 1.25 gives index
                                // 125, and 1.5 gives 150, which is over the limit.
                                int idx = (int)(height * 100);
                                if (idx >= 0 && idx <= 140)
                                    cb_KoyauraInnerHeight_1F.SelectedIndex = idx;
                                else
                                {
                                    if (idx < 0)
                                        cb_KoyauraInnerHeight_1F.SelectedIndex = -1;
                                    else
                                    {
                                        MessageBox.Show("内法高さの平均値が上限1.40mより大きなデータが設定されています。値を未設定とします。\r\n再度入力して下さい。");
                                        cb_KoyauraInnerHeight_1F.SelectedIndex = -1;
                                    }
                                }
                            }
                            else
                                cb_KoyauraInnerHeight_1F.SelectedIndex = -1;
                            break;
                        case "mtbx_KoyauraInnerHeight_2F":
                            double height2 = 0.0;
                            if (double.TryParse(val, out height2))
                            {
                                int idx = (int)(height2 * 100);
                                if (idx >= 0 && idx <= 140)
                                    cb_KoyauraInnerHeight_2F.SelectedIndex = idx;
                                else
                                {
                                    if (idx < 0)
                                        cb_KoyauraInnerHeight_2F.SelectedIndex = -1;
                                    else
                                    {
                                        MessageBox.Show("内法高さの平均値が上限1.40mより大きなデータが設定されています。値を未設定とします。\r\n再度入力して下さい。");
                                        cb_KoyauraInnerHeight_2F.SelectedIndex = -1;
                                    }
                                }
                            }
                            else
                                cb_KoyauraInnerHeight_2F.SelectedIndex = -1;
                            break;
                        // This tag holds the combo index itself, which Get_RootOverview writes, so
                        // no unit conversion applies; the same 0 to 140 range check follows.
                        case "cb_KoyauraInnerHeight_1F":
                            int idx0 = int.Parse(val);
                            if (idx0 >= 0 && idx0 <= 140)
                                cb_KoyauraInnerHeight_1F.SelectedIndex = int.Parse(val);
                            else
                            {
                                if (idx0 < 0)
                                    cb_KoyauraInnerHeight_1F.SelectedIndex = -1;
                                else
                                {
                                    MessageBox.Show("内法高さの平均値が上限1.40mより大きなデータが設定されています。値を未設定とします。\r\n再度入力して下さい。");
                                    cb_KoyauraInnerHeight_1F.SelectedIndex = -1;
                                }
                            }
                            break;
                        case "cb_KoyauraInnerHeight_2F":
                            int idx1 = int.Parse(val);
                            if (idx1 >= 0 && idx1 <= 140)
                                cb_KoyauraInnerHeight_2F.SelectedIndex = int.Parse(val);
                            else
                            {
                                if (idx1 < 0)
                                    cb_KoyauraInnerHeight_2F.SelectedIndex = -1;
                                else
                                {
                                    MessageBox.Show("内法高さの平均値が上限1.40mより大きなデータが設定されています。値を未設定とします。\r\n再度入力して下さい。");
                                    cb_KoyauraInnerHeight_2F.SelectedIndex = -1;
                                }
                            }
                            break;
                        // A stored 0 turns on the conversion of the tb_SEdge2 lengths that follow;
                        // any other number turns it off.
                        case "cb_UserShortEdge":
                            useShort = (int.Parse(val) == 0);
                            break;
                        case "tb_SEdge2_1F":
                            if (useShort)
                            {
                                double len;
                                if (double.TryParse(val, out len))
                                {
                                    // Sorts the length into three bands; for example 3.5 selects
                                    // index 0, 5.5 selects 1 and 6.0 selects 2. Text that does not
                                    // parse leaves the selection unchanged.
                                    if (len < 4)
                                        cb_SEdge_1F.SelectedIndex = 0;
                                    else if (len >= 4 && len < 6)
                                        cb_SEdge_1F.SelectedIndex = 1;
                                    else if (len >= 6)
                                        cb_SEdge_1F.SelectedIndex = 2;
                                }

                            }
                            break;
                        case "tb_SEdge2_2F":
                            if (useShort)
                            {
                                double len;
                                if (double.TryParse(val, out len))
                                {
                                    if (len < 4)
                                        cb_SEdge_2F.SelectedIndex = 0;
                                    else if (len >= 4 && len < 6)
                                        cb_SEdge_2F.SelectedIndex = 1;
                                    else if (len >= 6)
                                        cb_SEdge_2F.SelectedIndex = 2;
                                }

                            }
                            break;

                        // Setting the index directly fires cb_SEdge_1F_SelectedIndexChanged, which
                        // updates the shared short-side length.
                        case "cb_SEdge_1F":
                            cb_SEdge_1F.SelectedIndex = int.Parse(val);
                            break;
                        case "cb_SEdge_2F":
                            cb_SEdge_2F.SelectedIndex = int.Parse(val);
                            break;

                        // The file stores memo line breaks as "♪"; Get_RootOverview does the
                        // reverse replacement.
                        case "tbx_GroundStateMemo":
                            tb_GroundStateMemo.Text = val.Replace("♪", "\r\n");
                            break;
                        case "tbx_GeoStateMemo":
                            tb_GeoStateMemo.Text = val.Replace("♪", "\r\n");
                            break;
                        case "tbx_BaseStateMemo":
                            tb_BaseStateMemo.Text = val.Replace("♪", "\r\n");
                            break;
                        case "tbx_OtherMemo":
                            tb_OtherMemo.Text = val.Replace("♪", "\r\n");
                            break;
                        case "tbx_ArchName":
                            this.tbx_ArchName.Text = val;
                            break;
                        case "tbx_ClientName":
                            this.tbx_ClientName.Text = val;
                            break;
                        case "tbx_SurveyDate":
                            this.tbx_SurveyDate.Text = val;
                            break;
                        case "tbx_Address":
                            this.tbx_Address.Text = val;
                            break;
                        case "combx_BuildingUse":
                            var _num = this.combx_BuildingUse.Items.IndexOf(val);
                            this.combx_BuildingUse.SelectedIndex = _num;
                            break;
                        case "tbx_BuildingUse":
                            this.tb_BuildingUse.Text = val;
                            break;
                        // Passes the stored number straight to e_cad as its deterioration grade.
                        case "preciseDefaultJointSpec":
                            num = int.Parse(val);
                            e_cad.SetDeteriorationGrade(num);
                            break;
                    }
                }

            }
            catch (Exception)
            {
                // Returns the failing tag so the caller can report which value could not be read.
                return tagName;
            }

            // Runs only when combx_GroundState text matched no item. It rebuilds the key from the
            // ground text, GeoType and the weak-ground flag. For example, str "X", class 2 and
            // flag true give "X_第2種(1.0)".
            if (cb_GroundState.SelectedIndex < 0)
            {
                string geoKey = string.Empty;
                int geoIDX = -100;
                if (geoClass > 0)
                {
                    geoKey = string.Format("{0}_第{1}種({2:0.0})", str, geoClass, rb_WeakGround10 ? 1.0 : 1.5);
                    geoIDX = cb_GroundState.Items.IndexOf(geoKey);
                    if (geoIDX >= 0)
                        cb_GroundState.SelectedIndex = geoIDX;
                    else
                    {
                        // The selection stays at -1, so the ground state remains unset after the
                        // warning.
                        MessageBox.Show("地盤の状態・種別を認識することが出来ません。\r\nデ再度設定をお願いします。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            // Indexes 1 and 2 are the two precise methods; for those, the comment and weight forms
            // are rechecked and navigation receives their non-effective items.
            if (navigation.cb_CalcMethod.SelectedIndex >= 1)
            {
                preCommentForm.CheckState();
                navigation.UppdateCheckMemo_Preci(preCommentForm.NonEffective_elem.ToList());

                navigation.UpdateCheckAiWeightInfo(preWForm.NonEffectiveValues());
            }
            // An empty string tells the caller that every node was applied.
            return string.Empty;
        }
        /// <summary>
        /// Writes the whole project as a UTF-8 XML file at fileName, overwriting any file already
        /// there. The root holds, in order, the overview, the two damage-form sections, the
        /// precision weight, the precision comment and the CAD state. r1_format is passed on so the
        /// overview carries the JBDP marker even when IsJBDP is false.
        /// </summary>
        private void SaveAll(string fileName, bool toServer, bool r1_format=false)
        {
            
            var overView = this.Get_RootOverview(r1_format);
            var spoilInfo = this.Get_SpoilInfo();
            var preciWeight = this.Get_PrecisionWeight();
            var preciComment = this.Get_PrecisionComment();

            // The CAD state is stored as the text value of one element, whatever string SaveInfo
            // returns.
            var cad = new XElement("CAD");
            cad.SetValue(e_cad.SaveInfo());


            XDocument xmlDoc = new XDocument(
                                     new XDeclaration("1.0", "utf-8", "yes")
                                            );
            var root = new XElement("TatujinInfo", overView, spoilInfo[0], spoilInfo[1],preciWeight,preciComment,cad);
            xmlDoc.Add(root);
            xmlDoc.Save(fileName);
        }
        /// <summary>
        /// Returns two elements, SpoiledInfo0 and SpoiledInfo1, filled by spoiledForm[0] and
        /// spoiledForm[1] in that order.
        /// </summary>
        private XElement[] Get_SpoilInfo()
        {
            var root = new XElement[2];

            // Pairs each element name with its position, so each name gets its own form and its
            // own array slot.
            foreach (var item in new string[] { "SpoiledInfo0", "SpoiledInfo1" }.Select((name_, index_) => new { name_, index_ }))
            {
                root[item.index_] = new XElement(item.name_);
                // The form writes into the element through the ref argument.
                spoiledForm[item.index_].Save(ref root[item.index_]);
            }

            return root;
        }
        /// <summary>
        /// Wraps preWForm's saved data in a PercisionWeight element; the spelling of the tag is
        /// part of the file format.
        /// </summary>
        private XElement Get_PrecisionWeight()
        {
            var root = new XElement("PercisionWeight");
            preWForm.Save(ref root);
            return root;
        }
        /// <summary>
        /// Wraps preCommentForm's saved data in a PercisionComment element.
        /// </summary>
        private XElement Get_PrecisionComment()
        {
            var root = new XElement("PercisionComment");
            preCommentForm.Save(ref root);
            return root;
        }
        /// <summary>
        /// Builds the Overview element that LoadDoc reads back. Each value is written under a tag
        /// name that LoadDoc's switch handles. Combo boxes are stored as their index or as their
        /// display text, and the diaphragm specs are stored by Name.
        /// </summary>
        private XElement Get_RootOverview(bool r1_format=false)
        {
            var root = new XElement("Overview");
            int idx = 0;

            // Only one marker is written: JBDP when IsJBDP or r1_format is true, otherwise TRYV
            // for user type 1, and none in other cases.
            if (IsJBDP||r1_format)
                root.SetElementValue("JBDP", "達人診断R1");
            else if (Program.userTypeNo == 1)
                root.SetElementValue("TRYV", "体験版");

            root.SetElementValue("preciseDefaultJointSpec", RaltaTra.pre.LorbeVex.UI.DocumentManager.DefaultDeteriorationGrade);
            // Writes text rather than the index. Each text contains the substring that LoadDoc
            // matches, so the same index comes back. A selection of -1 writes no CalcMethod
            // element.
            idx = this.navigation.cb_CalcMethod.SelectedIndex;
            if (idx == 0)
                root.SetElementValue("CalcMethod", "一般診断法");
            else if (idx == 2)
                root.SetElementValue("CalcMethod", "精密診断法1(Ai法)");
            else if (idx == 1)
                root.SetElementValue("CalcMethod", "精密診断法1(精算法)");


            idx = this.cb_BuildingAge.SelectedIndex;
            root.SetElementValue("BuildedType", idx);

            // Index 0 is written as 1 and any other index, including -1, as 2. LoadDoc subtracts
            // 1, so index 0 or 1 comes back unchanged.
            idx = (this.cb_Story.SelectedIndex == 0) ? 1 : 2;
            root.SetElementValue("Story", idx);

            idx = this.cb_ArchType.SelectedIndex;
            root.SetElementValue("cb_roofType", idx);
            root.SetElementValue("cb_MixedRCorS", this.cb_MixedRCorS.SelectedIndex);
            root.SetElementValue("cb_StairWellOver4m", this.cb_StairWellOver4m.SelectedIndex);
            idx = this.cb_FloorSpec.SelectedIndex;
            root.SetElementValue("cb_FloorSpec", idx);
            idx = this.cb_JointSpec.SelectedIndex;
            root.SetElementValue("JointSpec", idx);

            // These are stored as display text. LoadDoc finds them again with Items.IndexOf, so
            // text that is not in the list at load time clears the selection.
            root.SetElementValue("combx_AreaCoefficientZ", this.combx_AreaCoefficientZ.Text);
            root.SetElementValue("combx_EraName", this.combx_EraName.Text);
            root.SetElementValue("combx_YearBuilded", this.combx_YearBuilded.Text);
            root.SetElementValue("tb_RoofSpec", this.tb_RoofSpec.Text);
            root.SetElementValue("tb_IWallSpec", this.tb_IWallSpec.Text);
            root.SetElementValue("tb_OWallSpec", this.tb_OWallSpec.Text);
            root.SetElementValue("combx_SnowDepth", this.combx_SnowDepth.Text);

            // Written only when something is selected; when the element is missing, LoadDoc leaves
            // the combo as it is.
            if (combx_FloorPlane.SelectedIndex >= 0)
                root.SetElementValue("combx_FloorPlane", ((DiaphragmSpec)this.combx_FloorPlane.SelectedItem).Name);

            if (combx_RoofPlane.SelectedIndex >= 0)
                root.SetElementValue("combx_RoofPlane", ((DiaphragmSpec)this.combx_RoofPlane.SelectedItem).Name);

            if (combx_BracePlane.SelectedIndex >= 0)
                root.SetElementValue("combx_BracePlane", ((DiaphragmSpec)this.combx_BracePlane.SelectedItem).Name);

            root.SetElementValue("combx_KoyauraProjectedArea_1F", this.combx_KoyauraProjectedArea_1F.Text);
            root.SetElementValue("combx_KoyauraProjectedArea_2F", this.combx_KoyauraProjectedArea_2F.Text);
            // Written as indexes, which LoadDoc handles under the cb_ tags with their 0 to 140
            // range check.
            root.SetElementValue("cb_KoyauraInnerHeight_1F", this.cb_KoyauraInnerHeight_1F.SelectedIndex);
            root.SetElementValue("cb_KoyauraInnerHeight_2F", this.cb_KoyauraInnerHeight_2F.SelectedIndex);

            idx = this.cb_SEdge_1F.SelectedIndex;
            root.SetElementValue("cb_SEdge_1F", idx);
            idx = this.cb_SEdge_2F.SelectedIndex;
            root.SetElementValue("cb_SEdge_2F", idx);


            // Saved as text; LoadDoc first looks this text up and rebuilds the key only when the
            // lookup fails.
            root.SetElementValue("combx_GroundState", this.cb_GroundState.Text);
            root.SetElementValue("combx_GeoState", this.cb_GeoState.Text);
            root.SetElementValue("combx_BaseState", this.cb_BaseState.Text);

            // Line breaks become "♪" in the file; LoadDoc turns them back into "\r\n".
            root.SetElementValue("tbx_GroundStateMemo", this.tb_GroundStateMemo.Text.Replace("\r\n", "♪"));
            root.SetElementValue("tbx_GeoStateMemo", this.tb_GeoStateMemo.Text.Replace("\r\n", "♪"));
            root.SetElementValue("tbx_BaseStateMemo", this.tb_BaseStateMemo.Text.Replace("\r\n", "♪"));
            root.SetElementValue("tbx_OtherMemo", this.tb_OtherMemo.Text.Replace("\r\n", "♪"));

            root.SetElementValue("tbx_ArchName", this.tbx_ArchName.Text);
            root.SetElementValue("tbx_ClientName", this.tbx_ClientName.Text);
            root.SetElementValue("tbx_SurveyDate", this.tbx_SurveyDate.Text);
            root.SetElementValue("tbx_Address", this.tbx_Address.Text);
            root.SetElementValue("combx_BuildingUse", this.combx_BuildingUse.Text);
            root.SetElementValue("tbx_BuildingUse", this.tb_BuildingUse.Text);

            return root;
        }
        /// <summary>
        /// 作業
        /// </summary>
        /// <returns></returns>
        private bool SetWorkURL()
        {
            // Asks for a work folder until a usable one is chosen, the previous folder is kept, or
            // the user agrees to quit with none set. Returns false only when workURL is still
            // empty. On success it points e_cad at the folder, refreshes the status bar and makes
            // sure the backup file exists.
            WorkFolder workForm = new WorkFolder();
            string oldPath = workURL;
            string cwd = string.Empty;
            while (true)
            {
                // An empty result means no folder was chosen.
                cwd = workForm.WorkDialog("作業フォルダを指定してください。",this);
                if (cwd != string.Empty)
                {
                    // Any path that contains the program directory text is rejected, and the
                    // dialog opens again.
                    if (cwd.Contains(myCurrentDirectory))
                    {
                        MessageBox.Show("プログラムフォルダー内に作業フォルダーを設定することはできません\n" +
                                        "再度選択してください。"
                                                         , "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }
                    workURL = cwd;
                    break;
                }
                else if (cwd == string.Empty && oldPath != string.Empty)
                {
                    this.workURL = oldPath;
                    break;
                }
                // With no earlier folder, OK breaks out with workURL still empty, so the method
                // returns false; Cancel reopens the dialog.
                if (oldPath == "")
                {
                    if (MessageBox.Show("初期作業フォルダーを認識できません。\n" +
                                        "アプリケーションの起動には作業フォルダーの設定が必要になります。\n" +
                                        "アプリケーションを終了しますか?","確認",MessageBoxButtons.OKCancel,MessageBoxIcon.Question)==System.Windows.Forms.DialogResult.OK)
                    {
                        break;
                    }
                    continue;
                }
            }
            // Nothing below runs without a folder, so e_cad and the backup path stay as they were.
            if (workURL == "")
                return false;
            
            e_cad.WorkURL = workURL;
            e_cad.InitializeWallSpecs();

            StatusBarLabelUpDate();

            // The backup file name and extension depend on the user type and IsJBDP: .fxml for
            // user type 1, otherwise .kxml for JBDP and .txml for the rest.
            if (Program.userTypeNo != 1)
                backupPath = !IsJBDP ? string.Format(@"{0}\達人Backup.txml", workURL) : string.Format(@"{0}\達人診断R1Backup.kxml", workURL);
            else
                backupPath = string.Format(@"{0}\達人Backup.fxml", workURL);
            // 開く・名前を付けて保存で選ばれたファイル名と比べるため、このシステムの区切り文字にする
            backupPath = Path.GetFullPath(backupPath);

            // Creates an empty backup file so one exists at that path; the stream is disposed at
            // once so the file is not left open.
            if (!File.Exists(backupPath))
                File.CreateText(backupPath).Dispose();

            // Resets the process working directory, so later relative paths resolve against the
            // program folder.
            System.IO.Directory.SetCurrentDirectory(myCurrentDirectory);
            return true;
        }
        /// <summary>
        /// 作業フォルダを指定
        /// </summary>
        /// <param name="lastWorkF"></param>
        private void SetWorkURL(string lastWorkF)
        {
            // Sets the work folder to lastWorkF without asking the user or checking the path, then
            // runs the same steps as the dialog version: it points e_cad at the folder, refreshes
            // the status bar, sets backupPath and creates that file if it is missing.
            this.workURL = lastWorkF;

            e_cad.WorkURL = workURL;
            e_cad.InitializeWallSpecs();

            StatusBarLabelUpDate();

            if (Program.userTypeNo != 1)
                backupPath = !IsJBDP ? string.Format(@"{0}\達人Backup.txml", workURL) : string.Format(@"{0}\達人診断R1Backup.kxml", workURL);
            else
                backupPath = string.Format(@"{0}\達人Backup.fxml", workURL);
            // 開く・名前を付けて保存で選ばれたファイル名と比べるため、このシステムの区切り文字にする
            backupPath = Path.GetFullPath(backupPath);

            if (!File.Exists(backupPath))
                File.CreateText(backupPath).Dispose();

            System.IO.Directory.SetCurrentDirectory(myCurrentDirectory);
        }
        /// <summary>
        /// Shows only the last path segment of the work folder and of the work file, both split on
        /// backslashes. For example, "C:\a\proj" and "C:\a\proj\h.txml" give "proj" and "h.txml".
        /// </summary>
        private void StatusBarLabelUpDate()
        {
            string[] tmp = workURL.Split('\\');
            string file = this.workFilePath.Split('\\').Last();
            string wf = string.Format("作業フォルダ: {0}   作業ファイル: {1}", tmp.Last(), file);
            // The licence expiry text is added only when OutLimitDate has more than five
            // characters; otherwise that part is empty.
            this.toolStripStatusLabel1.Text = string.Format("{0}   {1}", wf, Program.OutLimitDate.Length > 5 ? string.Format("ライセンス有効期限：{0}", Program.OutLimitDate) : "");
            this.Text = string.Format("建物概要   {0} {1} : {2}", IsJBDP ? "達人診断R1" : "T.S.", IsJBDP? Program.versinID_R1:Program.versinID, wf);
        }
        /// <summary>
        /// Opens the terms-of-use dialog modally while this form is hidden, then shows the form
        /// again and disposes the dialog.
        /// </summary>
        private void プログラム利用規約ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string filter = "ソフトウェア利用規約.jallelix";
            var childForm = new ProgramAgreementForm(myCurrentDirectory, filter, true);
            this.Hide();
            childForm.ShowDialog();
            this.Show();
            childForm.Dispose();
        }

        /// <summary>
        /// Saves a backup on every close. The project goes to a temporary file with "_00" before
        /// the extension, is encrypted into backupPath, and the temporary file is deleted. It then
        /// removes the help folder and disposes e_cad, navigation and the form.
        /// </summary>
        private void HouseOverviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // For example, a backupPath ending in "Backup.txml" gives a temporary path ending
                // in "Backup_00.txml" in the same folder.
                string tempPath = string.Empty;
                if (Program.userTypeNo != 1)
                    tempPath = !IsJBDP ? backupPath.Replace(".txml", "_00.txml") : backupPath.Replace(".kxml", "_00.kxml");
                else
                    tempPath = backupPath.Replace(".fxml", "_00.fxml");

                SaveAll(tempPath, false);
                // The plain XML exists only in tempPath; the encrypted copy replaces the content
                // at backupPath.
                ChangeMyFile.ChangeMyFile.EncryptFile(tempPath, backupPath, "ENCRYPTION_KEY_PLACEHOLDER");
                File.Delete(tempPath);
            }
            catch (Exception ex)
            {
                // A failure here only warns the user; closing still goes on with the cleanup
                // below.
                MessageBox.Show(
                    "バックアップファイルの保存に失敗しました。\n\n" +
                    "OneDrive等のクラウドサービスでバックアップ管理している場合、\n" +
                    "同期が完了するまでお待ちください。\n\n" +
                    "作業ファイルは正常に保存されています。\n\n" +
                    "エラー詳細:\n" + ex.Message,
                    "バックアップ保存失敗",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            // ヘルプフォルダ削除
            try
            {
                // Errors while deleting the help folder are swallowed so they cannot stop the
                // close.
                if (Directory.Exists(helpDirectory))
                    Directory.Delete(helpDirectory, true);
            }
            catch { }

            e_cad.Dispose();
            this.navigation.Dispose();
            // When another form owns this one, that owner is made visible again before this form
            // is disposed.
            if (!IsSingleProgram)
                this.Owner.Visible = true;
            this.Dispose();
        }

        /// <summary>
        /// Marks overview item 20 as set whenever a foundation is chosen, and sets the shared
        /// FoundationGrade from the index. A cleared selection only unmarks the item and keeps the
        /// previous grade.
        /// </summary>
        private void cb_BaseState_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.cb_BaseState.SelectedIndex;
            if (index < 0)
            {
                this.ovElemCheck[20].Setting = false;
                return;
            }
                
            this.ovElemCheck[20].Setting = true;

            //基礎形状指定
            switch(index)
            {
                // Index 0 gives grade 0; indexes 1, 2, 3 and 5 give grade 1; index 4 and every
                // index from 6 up give grade 2.
                case 0:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.FoundationGrade = 0;
                    break;
                case 1:
                case 2:
                case 3:
                case 5:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.FoundationGrade = 1;
                    break;
                default:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.FoundationGrade = 2;
                    break;
            }
        }

        /// <summary>
        /// Marks overview item 26 and stores a representative first-floor short-side length for the
        /// chosen band. A cleared selection only unmarks the item and keeps the old length.
        /// </summary>
        private void cb_SEdge_1F_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.cb_SEdge_1F.SelectedIndex;
            if (index < 0)
            {
                this.ovElemCheck[26].Setting = false;
                return;
            }

            this.ovElemCheck[26].Setting = true;

            switch(index)
            {
                // Each band stores one fixed length: index 0 stores 3.9, index 1 stores 5.0 and
                // index 2 stores 6.1. These match the under 4, 4 to under 6 and 6-or-more bands
                // that LoadDoc uses, and any other index leaves the length unchanged.
                case 0:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.ShortSideLength[0] = 3.9;
                    break;
                case 1:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.ShortSideLength[0] = 5.0;
                    break;
                case 2:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.ShortSideLength[0] = 6.1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does the same for the second floor, using overview item 27 and element 1 of
        /// ShortSideLength.
        /// </summary>
        private void cb_SEdge_2F_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = this.cb_SEdge_2F.SelectedIndex;
            if (index < 0)
            {
                this.ovElemCheck[27].Setting = false;
                return;
            }

            this.ovElemCheck[27].Setting = true;

            switch (index)
            {
                case 0:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.ShortSideLength[1] = 3.9;
                    break;
                case 1:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.ShortSideLength[1] = 5.0;
                    break;
                case 2:
                    RaltaTra.pre.LorbeVex.UI.DocumentManager.ShortSideLength[1] = 6.1;
                    break;
                default:
                    break;
            }
        }


    }
}
