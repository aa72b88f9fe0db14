/*
 * Builds one sample two-story house from literal values and runs the report steps on it. Main
 * creates a WorkMain, then for each input object (BuildingOverview, DemandStrengthInfo, SpoilInfo,
 * WallReductionInfo, SuperStInfo, JudgePageInfo) it attaches the object to a WorkMain field and
 * fills it in. It then parses wall lines with BearingWallLine, turns the X-line pillars into
 * PillarInfo rows, and sets floor and eccentricity coefficients. Finally it calls Work_emf for
 * each of four story and direction pairs, then calls Work_Print once. Derived figures such as
 * ratios and products are typed in, not computed, so changing an input leaves them as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
    /// <summary>
    /// Sample run that fills one test house and writes its report.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("診断書の作成");
            
            // Output goes to the current directory, so run from a writable folder.
            WorkMain wm = new WorkMain(1f, "");
            // Any WorkPath value the constructor set is replaced here, before any drawing or
            // printing call runs.
            wm.WorkPath = System.IO.Directory.GetCurrentDirectory();
            BuildingOverview bo = new BuildingOverview();
            // bo is attached before its properties are set. The properties never set below
            // (Requester, BaseTypeNo, IsN_Value, Qe_method, DemandStrength_CalcType,
            // WallArrangementBalance, StoryHight) keep their defaults: null for the strings and 0
            // for BaseTypeNo.
            wm.buildingOv_ = bo;
            // Overview strings are printed as given; UseType and SnowDepth carry their labels
            // inline.
            bo.Name = "A邸";//建物名称
            bo.Address = "○○〇県○○〇市○○1-2-3";
            bo.UseType = "1  (1:住宅  2:店舗併用  3:その他)";
            bo.CompletionYear = "昭和54年12月 築10年以上";
            bo.ReserchDay = "2017年12月25日";
            // ToList and ToList_Precise add each of these four entries as its own row, so every
            // row after BuildingSpec moves down by the array length.
            bo.BuildingSpec = new string[] { "木造2階建て\t 重い建物", "屋根仕様 : 桟瓦葺", "外壁仕様 : 土塗壁", "内壁仕様 : ボード壁" };
            // Z and the three factors are kept as display strings; Main parses no number from
            // them.
            bo.Z = "1.0";
            bo.SoftSoil_f = "1.0";
            bo.Shape_f = "1階 = 1.0";
            bo.MixedStructure_f = "1.0";
            bo.SnowDepth = "1m未満 (一般区域)";
            bo.BaseType = "Ⅱ ひび割れが生じている鉄筋コンクリート基礎";
            // A one-entry array adds exactly one row between BaseType and JointSpec in both ToList
            // variants. A null array would make AddRange throw.
            bo.FloorSpec = new string[] { "Ⅱ 火打ち+荒板 (4m以上の吹抜けなし)" };
            bo.MainPillarSize = "120mm未満";
            // In both ToList variants JointSpec is followed by Qe_method, which is never set here
            // and so goes into the list as null. ToList also appends DemandStrength_CalcType and
            // WallArrangementBalance, which are null as well.
            bo.JointSpec = "Ⅳ ほぞ差し、釘打ち、かすがい等";

            DemandStrengthInfo di = new DemandStrengthInfo();
            // di is attached now, and the lists built below are swapped into it further down. The
            // empty lists made by the DemandStrengthInfo constructor are replaced, not filled.
            wm.demandStInfo_ = di;
            // The p1 lists key values by story only, as (story, value).
            List<Tuple<int, double>> a_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> qy_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> qs_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> z_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> alp_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> bet_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> gam_p1 = new List<Tuple<int, double>>();
            List<Tuple<int, double>> qr_p1 = new List<Tuple<int, double>>();

            // The p2 lists key by (story, a, b, value); the sample fills both stories with each
            // combination of the two flags, in order 00, 01, 10, 11.
            List<Tuple<int, int, int,double>> a_p2 = new List<Tuple<int, int, int,double>>();
            List<Tuple<int, int, int, double>> qy_p2 = new List<Tuple<int, int, int, double>>();
            List<Tuple<int, int, int, double>> qs_p2 = new List<Tuple<int, int, int, double>>();
            List<Tuple<int, int, int, double>> z_p2 = new List<Tuple<int, int, int, double>>();
            List<Tuple<int, int, int, double>> alp_p2 = new List<Tuple<int, int, int, double>>();
            List<Tuple<int, int, int, double>> bet_p2 = new List<Tuple<int, int, int, double>>();
            List<Tuple<int, int, int, double>> gam_p2 = new List<Tuple<int, int, int, double>>();
            List<Tuple<int, int, int, double>> qr_p2 = new List<Tuple<int, int, int, double>>();

            // Story 1 area 59.62 and story 2 area 39.75 match the per-entry a_p2 sums, e.g.
            // 9.94+16.56+16.56+12.42 for story 1.
            a_p1.Add(new Tuple<int, double>(1, 59.62));
            // Story 1's 59.62 also equals area0's floor and roof columns, 39.75 + 19.87. Story 2's
            // 39.75 equals area0's roof column for story 2, whose floor column is 0.
            a_p1.Add(new Tuple<int, double>(2, 39.75));
            qy_p1.Add(new Tuple<int, double>(1, 1.06));
            qy_p1.Add(new Tuple<int, double>(2, 0.53));
            qs_p1.Add(new Tuple<int, double>(1, 0.0));
            qs_p1.Add(new Tuple<int, double>(2, 0));
            z_p1.Add(new Tuple<int, double>(1, 1));
            z_p1.Add(new Tuple<int, double>(2, 1));
            alp_p1.Add(new Tuple<int, double>(1, 1));
            alp_p1.Add(new Tuple<int, double>(2, 1));
            bet_p1.Add(new Tuple<int, double>(1, 1));
            bet_p1.Add(new Tuple<int, double>(2, 1));
            gam_p1.Add(new Tuple<int, double>(1, 1));
            gam_p1.Add(new Tuple<int, double>(2, 1));
            qr_p1.Add(new Tuple<int, double>(1, 63.2));
            qr_p1.Add(new Tuple<int, double>(2, 21.2));
            //====================
            a_p2.Add(new Tuple<int, int, int, double>(1,0,0,9.94));
            a_p2.Add(new Tuple<int, int, int, double>(1, 0, 1,  16.56));
            a_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 16.56));
            a_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 12.42));
            a_p2.Add(new Tuple<int, int, int, double>(2, 0, 0,9.94));
            a_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 9.94));
            a_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 9.94));
            a_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 9.94));

            
            qy_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.06));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 0.53));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 0.53));
            qy_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 0.53));

            // qs, z, alp, bet and gam stay constant across both stories and all four flag pairs: 0
            // for qs and 1 for the others, the same values as their p1 lists.
            qs_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 0));
            qs_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 0));

            z_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1));
            z_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1));
            z_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1));
            z_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1));
            z_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1));
            z_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1));
            z_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1));
            z_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1));

            alp_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1));
            alp_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1));

            bet_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1));
            bet_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1));

            gam_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 1));
            gam_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 1));

            qr_p2.Add(new Tuple<int, int, int, double>(1, 0, 0, 10.53));
            qr_p2.Add(new Tuple<int, int, int, double>(1, 0, 1, 17.56));
            qr_p2.Add(new Tuple<int, int, int, double>(1, 1, 0, 17.56));
            qr_p2.Add(new Tuple<int, int, int, double>(1, 1, 1, 4.96));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 0, 0, 5.27));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 0, 1, 5.27));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 1, 0, 5.27));
            qr_p2.Add(new Tuple<int, int, int, double>(2, 1, 1, 5.27));

            // Because these properties now hold the same List objects as the locals, a later
            // AllClear empties the lists built in Main. AllClear does not touch area0.
            di.a_p1 = a_p1;
            di.qy_p1 = qy_p1;
            di.qs_p1 = qs_p1;
            di.z_p1 = z_p1;
            di.alp_p1 = alp_p1;
            di.bet_p1 = bet_p1;
            di.gam_p1 = gam_p1;
            di.qr_p1 = qr_p1;

            di.a_p2 = a_p2;
            di.qy_p2 = qy_p2;
            di.qs_p2 = qs_p2;
            di.z_p2 = z_p2;
            di.alp_p2 = alp_p2;
            di.bet_p2 = bet_p2;
            di.gam_p2 = gam_p2;
            di.qr_p2 = qr_p2;
            // 面積(A, 床, 屋根又は下屋, 小屋裏収納, バルコニー×0.4)
            di.area0 = new List<Tuple<int, double[]>> { new Tuple<int, double[]>(1, new[] { 59.62, 39.75, 19.87, 0, 0 }), new Tuple<int, double[]>(2, new[] { 39.75, 0, 39.75, 0, 0 }) };

            // =========================

            SpoilInfo si = new SpoilInfo();
            wm.spoilInfo_ = si;
            si.IsOver10Building = false;
            // Both arrays hold 14 entries where the last is the sum of the first 13, e.g. 22 and
            // 4.
            si.ExistenceScore = new int[] { 2, 2, 2, 4, 0, 1, 1, 1, 2, 2, 2, 1, 2, 22 };
            // The fourth entry is the only nonzero SpoiledScore. Its 4 equals the ExistenceScore
            // in that slot and the SpoiledScore total in the last slot.
            si.SpoiledScore = new int[] { 0, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 4 };
            // Same Dk as every dk_p entry below; keep them consistent.
            si.Dk = 0.82;


            // =========================

            WallReductionInfo wri = new WallReductionInfo();
            wm.wallReducInfo_ = wri;
            wri.FloorSpec = "【床仕様】Ⅱ 火打ち＋荒板(4m以上の吹き抜けなし)";
            List<Tuple<int, int,int, double>> qr_p = new List<Tuple<int, int, int, double>>();
            wri.qr_p = qr_p;
            // Close to qr_p2 but 1/1/1 is 4.97 here and 4.96 there; each list is printed as
            // entered.
            qr_p.Add(new Tuple<int, int, int, double>(1, 0, 0, 10.53));
            qr_p.Add(new Tuple<int, int, int, double>(1, 0, 1, 17.56));
            qr_p.Add(new Tuple<int, int, int, double>(1, 1, 0, 17.56));
            qr_p.Add(new Tuple<int, int, int, double>(1, 1, 1, 4.97));
            qr_p.Add(new Tuple<int, int, int, double>(2, 0, 0, 5.27));
            qr_p.Add(new Tuple<int, int, int, double>(2, 0, 1, 5.27));
            qr_p.Add(new Tuple<int, int, int, double>(2, 1, 0, 5.27));
            qr_p.Add(new Tuple<int, int, int, double>(2, 1, 1, 5.27));

            // qw_p uses the same story and flag keys as qr_p, in the same order, so each qwqr_p
            // entry below pairs with the entry at the same position in both lists.
            List<Tuple<int, int, int, double>> qw_p= new List<Tuple<int, int, int, double>>();
            wri.qw_p = qw_p;
            qw_p.Add(new Tuple<int, int, int, double>(1, 0, 0, 10.19));
            qw_p.Add(new Tuple<int, int, int, double>(1, 0, 1, 24.26));
            qw_p.Add(new Tuple<int, int, int, double>(1, 1, 0, 15.05));
            qw_p.Add(new Tuple<int, int, int, double>(1, 1, 1, 5.16));
            qw_p.Add(new Tuple<int, int, int, double>(2, 0, 0, 5.75));
            qw_p.Add(new Tuple<int, int, int, double>(2, 0, 1, 9.27));
            qw_p.Add(new Tuple<int, int, int, double>(2, 1, 0, 7.91));
            qw_p.Add(new Tuple<int, int, int, double>(2, 1, 1, 3.32));


            List<Tuple<int, int, int, double>> qwqr_p = new List<Tuple<int, int, int, double>>();
            wri.qwqr_p = qwqr_p;
            // Each ratio is qw over qr, e.g. 10.19 / 10.53 = 0.97.
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 0, 0, 0.97));
            // The ratios are rounded to two places, e.g. 24.26 / 17.56 = 1.3815 gives 1.38.
            // Editing qw_p or qr_p means retyping the matching ratio here.
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 0, 1, 1.38));
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 1, 0, 0.86));
            qwqr_p.Add(new Tuple<int, int, int, double>(1, 1, 1, 1.04));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 0, 0, 1.09));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 0, 1, 1.76));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 1, 0, 1.50));
            qwqr_p.Add(new Tuple<int, int, int, double>(2, 1, 1, 0.63));


            // Keyed by (story, direction, value); direction 0 and 1 follow the inner isX loop
            // below.
            List<Tuple<int, int, double>> ekfl_p = new List<Tuple<int, int, double>>();
            wri.ekfl_p = ekfl_p;
            ekfl_p.Add(new Tuple<int, int, double>(1, 0, 0.84));
            ekfl_p.Add(new Tuple<int, int, double>(1, 1, 0.87));
            ekfl_p.Add(new Tuple<int, int, double>(2, 0, 1));
            ekfl_p.Add(new Tuple<int, int, double>(2, 1, 0.64));

            // ====================================

            SuperStInfo ss = new SuperStInfo();
            wm.superStJudge_ = ss;


            // The same four (story, direction) keys appear in the same order in each of the six
            // SuperStInfo lists, so their entries line up by position.
            List<Tuple<int, int, double>> qu_p = new List<Tuple<int, int, double>>();
            ss.qu_p = qu_p;
            qu_p.Add(new Tuple<int, int, double>(1, 0, 49.55));
            qu_p.Add(new Tuple<int, int, double>(1, 1, 36.63));
            qu_p.Add(new Tuple<int, int, double>(2, 0, 23.78));
            qu_p.Add(new Tuple<int, int, double>(2, 1, 17.74));

            // A fresh list is needed; reusing the one above would make both objects share and
            // change the same data.
            ekfl_p = new List<Tuple<int, int, double>>();
            ss.ekfl_p = ekfl_p;
            ekfl_p.Add(new Tuple<int, int, double>(1, 0, 0.84));
            ekfl_p.Add(new Tuple<int, int, double>(1, 1, 0.86));
            ekfl_p.Add(new Tuple<int, int, double>(2, 0, 1.04));
            ekfl_p.Add(new Tuple<int, int, double>(2, 1, 0.64));

            List<Tuple<int, int, double>> dk_p = new List<Tuple<int, int, double>>();
            ss.dk_p = dk_p;
            dk_p.Add(new Tuple<int, int, double>(1, 0, 0.82));
            dk_p.Add(new Tuple<int, int, double>(1, 1, 0.82));
            dk_p.Add(new Tuple<int, int, double>(2, 0, 0.82));
            dk_p.Add(new Tuple<int, int, double>(2, 1, 0.82));


            List<Tuple<int, int, double>> edQu_p = new List<Tuple<int, int, double>>();
            ss.edQu_p = edQu_p;
            // Each value is qu times ekfl times dk, e.g. 49.55 × 0.84 × 0.82 ≈ 34.13.
            edQu_p.Add(new Tuple<int, int, double>(1, 0, 34.13));
            // This one uses the 0.86 from the SuperStInfo ekfl_p list, not the 0.87 in the
            // wall-reduction list: 36.63 × 0.86 × 0.82 ≈ 25.83.
            edQu_p.Add(new Tuple<int, int, double>(1, 1, 25.83));
            edQu_p.Add(new Tuple<int, int, double>(2, 0, 19.5));
            edQu_p.Add(new Tuple<int, int, double>(2, 1, 9.31));


            List<Tuple<int, int, double>> qr_p_ = new List<Tuple<int, int, double>>();
            ss.qr_p = qr_p_;
            qr_p_.Add(new Tuple<int, int, double>(1, 0, 63.2));
            qr_p_.Add(new Tuple<int, int, double>(1, 1, 63.2));
            // Each direction repeats its story's value. These are separate literals with no link
            // to qr_p1, so editing one list does not change the other.
            qr_p_.Add(new Tuple<int, int, double>(2, 0, 21.07));
            qr_p_.Add(new Tuple<int, int, double>(2, 1, 21.07));



            List<Tuple<int, int, double>> sJudge_p = new List<Tuple<int, int, double>>();
            ss.sJudge_p = sJudge_p;
            // Each score is edQu over qr, e.g. 34.13 / 63.2 ≈ 0.54.
            sJudge_p.Add(new Tuple<int, int, double>(1, 0, 0.54));
            // The ratios are cut to two places rather than rounded: 25.83 / 63.2 = 0.4087 gives
            // 0.40, and 19.5 / 21.07 = 0.9255 gives 0.92.
            sJudge_p.Add(new Tuple<int, int, double>(1, 1, 0.40));
            sJudge_p.Add(new Tuple<int, int, double>(2, 0, 0.92));
            sJudge_p.Add(new Tuple<int, int, double>(2, 1, 0.44));

            // =====================
            JudgePageInfo jp = new JudgePageInfo();
            wm.judgeInfo_ = jp;

            jp.OwnerName = "試験一郎";
            // Equals the smallest sJudge_p entry, 0.40.
            jp.judgePoint_min = 0.40;

            jp.geoMessage = "特になし";
            jp.groundMessage = "特になし";
            jp.foundMessage = "ひび割れが発生している場合、内部の鉄筋が錆びて、コンクリートを壊す可能性があります。補修が必要です。";
            jp.otherMessage = "1階Ⅹ方向とＹ方向に耐震上有効な壁の量が少なく、配置のバランスも力ないため、「倒壊する可能性が高い」という判定となりました。";

            // Marks select a rating shown beside each message.
            jp.groundMark = 1;
            jp.geoMark = 1;
            jp.foundMark = 2;

            // 通り芯・柱（7280×5460の総2階）と平面図フォルダ
            wm.bwallLine = new BearingWallLine(new List<string> { "1階", "X1,0,0,5460", "X2,7280,0,5460", "Y1,0,0,7280", "Y2,5460,0,7280", "2階", "X1,0,0,5460", "X2,7280,0,5460", "Y1,0,0,7280", "Y2,5460,0,7280" });
            // Only lines whose name contains an upper-case X are used. Y lines are skipped, and
            // their points repeat the X-line corners; for example, Y2 at 5460 gives (0,5460) and
            // (7280,5460). The LINQ chain is deferred, so pillarInfos.Count is read as each string
            // is produced, after the previous Add. This numbers the eight rows (two X lines with
            // two pillars each, on two stories) one after another, starting one above the count
            // the list had before the loop.
            foreach (var pl in wm.bwallLine.WallLineInfo.Where(d => d.Name.Contains("X")).SelectMany(d => d.Pillar.Select(p => $"{d.Story},X,{d.Name},{wm.pillarInfos.Count + 1},{p.X},{p.Y}")))
                wm.pillarInfos.Add(new PillarInfo((pl + ",TRUE,FALSE,FALSE,1,1,5.2,0,0,0,0,1,2,5.2,0,0,0,0,0,0,0,0.8,0.5,0.6,0,0.55,0,0,0,0,0,0,ろ,ろ,3.4,3.4,TRUE,ろ,ろ,ろ").Split(',').ToList()));
            // The folder name is joined with a backslash, so the path has Windows form.
            // CreateDirectory does nothing if the folder already exists.
            System.IO.Directory.CreateDirectory($"{wm.WorkPath}\\平面図");
            // 詳細法：床面積比による係数
            wm.Other_factor = new[] { 0.67, 0.67, 0.67, 0.67 };
            // Each story gets three values. Only story 1's second value differs from 1.0, and it
            // is 0.67, the same figure as each Other_factor entry.
            wm.Other_floor = new List<Tuple<int, double[]>> { new Tuple<int, double[]>(1, new[] { 1.0, 0.67, 1.0 }), new Tuple<int, double[]>(2, new[] { 1.0, 1.0, 1.0 }) };
            // 詳細法：偏心率(剛心, 重心, 偏心距離, 弾力半径, 偏心率)と低減係数
            foreach (var s in new[] { 1, 2 }) foreach (var xy in new[] { "X", "Y" }) { wm.eccentricity.Re.Add(new Tuple<int, string, double[]>(s, xy, new[] { 3.64, 3.5, 0.14, 3.2, 0.04 })); wm.eccentricity.eKfl.Add(new Tuple<int, string, double, double>(s, xy, 0.04, 1.0)); }

            // Figures are drawn for every story index and direction before printing, so the print
            // step finds all of them.
            foreach (int k in Enumerable.Range(0, 2))
            {
                foreach (int isX in Enumerable.Range(0, 2))
                {

                    // k is 0 or 1 here, while the data lists above key stories as 1 and 2. Each of
                    // the four calls passes false as its second argument.
                    wm.Work_emf(new Tuple<int, int>(k, isX), false);


                }
            }
            wm.Work_Print(false);
            Console.WriteLine("終了");
            // Keeps the console open until Enter is pressed.
            Console.ReadLine();





        }
    }
}
