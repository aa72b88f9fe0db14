/*
 * Builds the roof-material falling table and the closing blocks of a precise diagnosis report as
 * drawable objects, appended in page order to the shared `hangar` list. Each block adds a heading
 * text and then a `WriteTable`. The table is assembled from lists of column x-positions, row
 * y-positions, line tuples, positioned texts and boxed texts. Check flags and free texts come from
 * `wm_.precisionComment`. The ref `bp_y` is the vertical cursor: each block draws from `bp_y +
 * Mm(8)` and most blocks leave it on their last row line, so the methods must run in report order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace RaltaTra.pre.ReportMaker
{
  public partial class EmfMake
  {
    #region Precise_FallRoofingMaterials

    /// <summary>
    /// 精密診断表9　屋根葺き材の落下に作成
    /// </summary>
    /// <param name="bp_y">書込みを開始するY座標</param>
    /// <param name="hangar">メタファイル格納用クラスのコレクション</param>
    private void Judge_Precise_FallRoofingMaterials(ref float bp_y, List<WriteGroup> hangar)
    {
      //表示項目一時保存クラス
      var pcm = wm_.precisionComment;

      // The heading sits between the incoming cursor and the table's top line at `bp_y + Mm(8)`,
      // at x = -5 to the left of the table edge at 2.
      hangar.Add(new WriteLineText() { text = "【屋根葺き材の落下の可能性】", IsContentsText = false, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), IsOuttoEnd = false, pos = new PointF(-5, bp_y + Mm(5)) });

      WriteTable table = new WriteTable();
      float posX = 0;
      float constPosY = 0;
      float constH = 5.4f;
      var colLinePos = new List<float>();

      // Column lines are cumulative shares of `DrawAria.Width`: 0.12, 0.12, 0.26 and 0.42. With a
      // width of 100 the lines fall at 2, 14, 26, 52, 94 and 102, which leaves the 0.08 share
      // after the fourth step for the mark column.
      posX = 2;
      colLinePos.Add(posX);
      foreach (int add in Enumerable.Range(0, 2))
      {
        posX += DrawAria.Width * 0.12f;
        colLinePos.Add(posX);
      }
      posX += DrawAria.Width * 0.26f;
      colLinePos.Add(posX);
      posX += DrawAria.Width * 0.42f;
      colLinePos.Add(posX);
      // The closing line is fixed at `2 + Width` rather than accumulated, so the shares above must
      // stay under 1 for the mark column to keep a positive width.
      colLinePos.Add(2 + DrawAria.Width);
      table.ColLinePos = colLinePos;

      var rowLinePosL = new List<float>();
      // Each line tuple is built as (horizontal, index, from, to). Horizontal entries give a
      // row-line index and a column-line range; vertical entries give a column-line index and a
      // row-line range.
      var linesL = new List<Tuple<bool, int, int, int>>();

      int i = 0;
      constPosY = bp_y + Mm(8);
      rowLinePosL.Add(constPosY);
      // `i` tracks the index of the row line just added, so each horizontal entry names the row it
      // belongs to.
      linesL.Add(new Tuple<bool, int, int, int>(true, i++, 0, colLinePos.Count - 1));

      constPosY += Mm(constH);
      rowLinePosL.Add(constPosY);
      linesL.Add(new Tuple<bool, int, int, int>(true, i++, 0, colLinePos.Count - 1));

      foreach (int add in Enumerable.Range(0, 6))
      {
        constPosY += Mm(constH);
        rowLinePosL.Add(constPosY);

        int type = 0;
        switch (add)
        {
          case 0:
          case 2:
          case 3:
            type = 2;
            break;
          case 1:
            type = 1;
            break;
        }
        linesL.Add(new Tuple<bool, int, int, int>(true, i++, type, colLinePos.Count - 1));
      }

      table.RowLinePos = rowLinePosL;
      table.Lines = linesL;
      // With eight row lines, `i` becomes 7, the bottom row index used as the default end of
      // vertical lines.
      i = table.RowLinePos.Count - 1;
      foreach (int add in Enumerable.Range(0, colLinePos.Count))
      {
        int t1 = 0;
        int t2 = i;
        if (add == 1 || add == 2)
        {
          t1 = 1;
          t2 = i - 1;
        }

        table.Lines.Add(new Tuple<bool, int, int, int>(false, add, t1, t2));
      }

      // Text tuples are (text, font code, x, y, anchor). The x and y are midpoints of line pairs,
      // so labels centre in cells that may span several columns or rows.
      var texts = new List<Tuple<string, int, float, float, StringPoint>>();

      posX = (colLinePos[0] + colLinePos[3]) / 2;
      constPosY = (rowLinePosL[0] + rowLinePosL[1]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("屋根葺き材の仕様", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[3] + colLinePos[4]) / 2;
      constPosY = (rowLinePosL[0] + rowLinePosL[1]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("損傷の可能性", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[4] + colLinePos[5]) / 2;
      constPosY = (rowLinePosL[0] + rowLinePosL[1]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("選択", 0, posX, constPosY, StringPoint.CenterCenter));

      // The font code selects face and size: 0 gives ＭＳ 明朝 10, 1 gives Times New Roman 10.5 and 2
      // gives Times New Roman 6. Any other code leaves `font` null, and every entry here uses 0.
      foreach (Tuple< string, int, float, float, StringPoint> add in texts)
      {
        //任意のフォントをセットMSゴシック,TimesNewRomanをサポート
        Tuple<string, float> fontSetting = null;
        switch (add.Item2)
        {
          case 0:
            fontSetting = new Tuple<string, float>("ＭＳ 明朝", 10f);
            break;
          case 1:
            fontSetting = new Tuple<string, float>("Times New Roman", 10.5f);
            break;
          case 2:
            fontSetting = new Tuple<string, float>("Times New Roman", 6f);
            break;
        }
        table.text.Add(new WriteLineText()
        {
          text = add.Item1,
          stringPoint = add.Item5,
          font = fontSetting,
          IsOuttoEnd = false,
          pos = new PointF(add.Item3, add.Item4)
        });

        i++;
      }

      var tLines = new List<Tuple<string, int, float, float, StringPoint>>();

      // 瓦等 centres over rows 1 to 6 in the first column. The -2 shifts the centred labels two
      // units left of the true cell centre.
      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[1] + rowLinePosL[6]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("瓦等", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[1] + colLinePos[2]) / 2 - 2;
      constPosY = (rowLinePosL[1] + rowLinePosL[3]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("棟瓦", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[1] + colLinePos[2]) / 2 - 2;
      constPosY = (rowLinePosL[3] + rowLinePosL[6]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("平瓦", 0, posX, constPosY, StringPoint.CenterCenter));

      // 金属板葺き is left-anchored 2 units inside column 0, in the last body row, which spans columns
      // 0 to 3.
      posX = colLinePos[0] + 2;
      constPosY = (rowLinePosL[6] + rowLinePosL[7]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("金属板葺き", 0, posX, constPosY, StringPoint.CenterLeft));

      posX = colLinePos[2] + 2;
      constPosY = (rowLinePosL[1] + rowLinePosL[2]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("補強棟", 0, posX, constPosY, StringPoint.CenterLeft));
      posX = colLinePos[2] + 2;
      constPosY = (rowLinePosL[2] + rowLinePosL[3]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("それ以外", 0, posX, constPosY, StringPoint.CenterLeft));
      posX = colLinePos[2] + 2;
      constPosY = (rowLinePosL[3] + rowLinePosL[4]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("全てを留めつけ", 0, posX, constPosY, StringPoint.CenterLeft));
      posX = colLinePos[2] + 2;
      constPosY = (rowLinePosL[4] + rowLinePosL[5]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("3～4段毎の留めつけ", 0, posX, constPosY, StringPoint.CenterLeft));
      posX = colLinePos[2] + 2;
      constPosY = (rowLinePosL[5] + rowLinePosL[6]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("留めつけなし", 0, posX, constPosY, StringPoint.CenterLeft));

      posX = (colLinePos[4] + colLinePos[5]) / 2 - 2;
      float posX2 = (colLinePos[3] + colLinePos[4]) / 2 - 2;
      constPosY = (rowLinePosL[1] + rowLinePosL[2]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("脱落の可能性は小さい", 0, posX2, constPosY, StringPoint.CenterCenter));
      // `cb_pRoof1` to `cb_pRoof6` map to the six body rows from top to bottom. The flags are
      // independent, so zero or several marks can appear.
      if (pcm.cb_pRoof1)
        tLines.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, posX, constPosY, StringPoint.CenterCenter));

      constPosY = (rowLinePosL[2] + rowLinePosL[3]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("脱落の可能性が大きい", 0, posX2, constPosY, StringPoint.CenterCenter));
      if (pcm.cb_pRoof2)
        tLines.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, posX, constPosY, StringPoint.CenterCenter));

      constPosY = (rowLinePosL[3] + rowLinePosL[4]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("安全です", 0, posX2, constPosY, StringPoint.CenterCenter));
      if (pcm.cb_pRoof3)
        tLines.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, posX, constPosY, StringPoint.CenterCenter));

      constPosY = (rowLinePosL[4] + rowLinePosL[5]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("一応安全です", 0, posX2, constPosY, StringPoint.CenterCenter));
      if (pcm.cb_pRoof4)
        tLines.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, posX, constPosY, StringPoint.CenterCenter));

      constPosY = (rowLinePosL[5] + rowLinePosL[6]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("脱落の可能性がある", 0, posX2, constPosY, StringPoint.CenterCenter));
      if (pcm.cb_pRoof5)
        tLines.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, posX, constPosY, StringPoint.CenterCenter));

      constPosY = (rowLinePosL[6] + rowLinePosL[7]) / 2;
      tLines.Add(new Tuple<string, int, float, float, StringPoint>("安全です", 0, posX2, constPosY, StringPoint.CenterCenter));
      if (pcm.cb_pRoof6)
        tLines.Add(new Tuple<string, int, float, float, StringPoint>("●", 0, posX, constPosY, StringPoint.CenterCenter));

      // These body texts go into the same `table.text` list after the header labels and use the
      // same font-code mapping.
      foreach (Tuple<string, int, float, float, StringPoint> add in tLines)
      {
        //任意のフォントをセットMSゴシック,TimesNewRomanをサポート
        Tuple<string, float> fontSetting = null;
        switch (add.Item2)
        {
          case 0:
            fontSetting = new Tuple<string, float>("ＭＳ 明朝", 10f);
            break;
          case 1:
            fontSetting = new Tuple<string, float>("Times New Roman", 10.5f);
            break;
          case 2:
            fontSetting = new Tuple<string, float>("Times New Roman", 6f);
            break;
        }
        table.text.Add(new WriteLineText()
        {
          text = add.Item1,
          stringPoint = add.Item5,
          font = fontSetting,
          IsOuttoEnd = false,
          pos = new PointF(add.Item3, add.Item4)
        });

        i++;
      }

      bp_y = rowLinePosL.Last();
      hangar.Add(table);
    }
    #endregion

    #region Precise_OtherProblem

    /// <summary>
    /// Adds four blocks in sequence, each starting below the cursor left by the one before: a
    /// findings table per building part, the upper-structure score line, a free-text notes box and
    /// a diagnostician entry grid.
    /// </summary>
    private void Judge_Precise_OtherProblem(ref float bp_y, List<WriteGroup> hangar)
    {
      //表示項目一時保存クラス
      var pcm = wm_.precisionComment;

      hangar.Add(new WriteLineText() { text = "【その他の問題報告】", IsContentsText = false, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), IsOuttoEnd = false, pos = new PointF(-5, bp_y + Mm(5)) });

      WriteTable table = new WriteTable();
      float posX = 0;
      float constPosY = 0;
      float constH = 5.7f;

      var colLinePos = new List<float>();
      posX = 2;
      colLinePos.Add(posX);
      // There are two columns: part names take 0.3 of the width and findings take the rest.
      posX += DrawAria.Width * 0.3f;
      colLinePos.Add(posX);
      colLinePos.Add(2 + DrawAria.Width);
      table.ColLinePos = colLinePos;

      var rowLinePosL = new List<float>();
      var linesL = new List<Tuple<bool, int, int, int>>();

      int i = 0;
      float lastPos = colLinePos.Last();
      constPosY = bp_y + Mm(8);
      rowLinePosL.Add(constPosY);
      linesL.Add(new Tuple<bool, int, int, int>(true, i++, 0, colLinePos.Count - 1));

      constPosY += Mm(constH);
      rowLinePosL.Add(constPosY);
      linesL.Add(new Tuple<bool, int, int, int>(true, i++, 0, colLinePos.Count - 1));

      // Five blocks of three rows each, all `constH` tall. Only the third row of each block gets a
      // horizontal line, so lines at rows 4, 7, 10, 13 and 16 close the blocks and each findings
      // cell is three rows tall. The `++i` keeps `i` equal to the row index even when no line is
      // added. The result is 17 row lines, indices 0 to 16.
      foreach (int add in Enumerable.Range(0, 5))
        foreach (int add2 in Enumerable.Range(0, 3))
        {
          constPosY += Mm(constH);
          rowLinePosL.Add(constPosY);

          if (add2 == 2)
            linesL.Add(new Tuple<bool, int, int, int>(true, i++, 0, colLinePos.Count - 1));
          else
            ++i;
        }

      table.RowLinePos = rowLinePosL;
      table.Lines = linesL;
      // `i` becomes 16, so the loop below draws all three column lines the full table height.
      i = table.RowLinePos.Count - 1;

      foreach (int add in Enumerable.Range(0, colLinePos.Count))
        table.Lines.Add(new Tuple<bool, int, int, int>(false, add, 0, i));

      var texts = new List<Tuple<string, int, float, float, StringPoint>>();

      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[0] + rowLinePosL[1]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("部 位", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[1] + colLinePos[2]) / 2 - 2;
      constPosY = (rowLinePosL[0] + rowLinePosL[1]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("所 見", 0, posX, constPosY, StringPoint.CenterCenter));
      // Each part label centres vertically across its block's row-line pair: 1–4, 4–7, 7–10, 10–13
      // and 13–16.
      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[1] + rowLinePosL[4]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("地盤の崩壊等", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[4] + rowLinePosL[7]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("基礎の破損・亀裂等", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[7] + rowLinePosL[10]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("水平構面の損傷", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[10] + rowLinePosL[13]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("横架材接合部の外れ", 0, posX, constPosY, StringPoint.CenterCenter));
      posX = (colLinePos[0] + colLinePos[1]) / 2 - 2;
      constPosY = (rowLinePosL[13] + rowLinePosL[16]) / 2;
      texts.Add(new Tuple<string, int, float, float, StringPoint>("屋根葺き材の落下", 0, posX, constPosY, StringPoint.CenterCenter));

      foreach (Tuple<string, int, float, float, StringPoint> add in texts)
      {
        //任意のフォントをセットMSゴシック,TimesNewRomanをサポート
        Tuple<string, float> fontSetting = null;
        switch (add.Item2)
        {
          case 0:
            fontSetting = new Tuple<string, float>("ＭＳ 明朝", 10f);
            break;
          case 1:
            fontSetting = new Tuple<string, float>("Times New Roman", 10.5f);
            break;
          case 2:
            fontSetting = new Tuple<string, float>("Times New Roman", 6f);
            break;
        }
        table.text.Add(new WriteLineText()
        {
          text = add.Item1,
          stringPoint = add.Item5,
          font = fontSetting,
          IsOuttoEnd = false,
          pos = new PointF(add.Item3, add.Item4)
        });

        i++;
      }

      //BoxText
      {
        // One `StringFormat` instance is shared by all five boxes. It anchors text top-left, and
        // `FitBlackBox` lets glyphs extend to the layout rectangle's edge.
        var sFormat = new StringFormat();
        sFormat.Alignment = StringAlignment.Near;
        sFormat.LineAlignment = StringAlignment.Near;
        sFormat.FormatFlags = StringFormatFlags.FitBlackBox;

        // The box width is the findings column minus 30, and the height is a fixed 65 rather than
        // being derived from `constH`.
        float w = colLinePos[2] - colLinePos[1] - 30;
        float h = 65f;
        // Each box's top-left sits 2 units inside the top line of its block, at rows 1, 4, 7, 10
        // and 13. This follows the label order: ground, foundation, horizontal plane, joint, roof.
        table.ba_text.Add(new WriteBoxArrangementText()
        {
          text = pcm.geo_Text,
          format = sFormat,
          font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
          IsOuttoEnd = false,
          rect = new RectangleF(colLinePos[1] + 2, rowLinePosL[1] + 2, w, h)
        });
        table.ba_text.Add(new WriteBoxArrangementText()
        {
          text = pcm.base_Text,
          format = sFormat,
          font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
          IsOuttoEnd = false,
          rect = new RectangleF(colLinePos[1] + 2, rowLinePosL[4] + 2, w, h)
        });
        table.ba_text.Add(new WriteBoxArrangementText()
        {
          text = pcm.pHP_Text,
          format = sFormat,
          font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
          IsOuttoEnd = false,
          rect = new RectangleF(colLinePos[1] + 2, rowLinePosL[7] + 2, w, h)
        });
        table.ba_text.Add(new WriteBoxArrangementText()
        {
          text = pcm.pJoint_Text,
          format = sFormat,
          font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
          IsOuttoEnd = false,
          rect = new RectangleF(colLinePos[1] + 2, rowLinePosL[10] + 2, w, h)
        });
        table.ba_text.Add(new WriteBoxArrangementText()
        {
          text = pcm.pRoof_Text,
          format = sFormat,
          font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
          IsOuttoEnd = false,
          rect = new RectangleF(colLinePos[1] + 2, rowLinePosL[13] + 2, w, h)
        });

        bp_y = rowLinePosL.Last();
        hangar.Add(table);
      }

      //上部構造のメタファイル
      {
        hangar.Add(new WriteLineText() { text = "【上部構造】", IsContentsText = false, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), IsOuttoEnd = false, pos = new PointF(-5, bp_y + Mm(5)) });

        var htc = new WriteTable();
        float posX2 = 0;

        // Two equal columns: the score label on the left and the value with its category on the
        // right.
        posX2 = 2;
        var colLinePos2 = new List<float>();
        colLinePos2.Add(posX2);
        posX2 += DrawAria.Width * 0.5f;
        colLinePos2.Add(posX2);
        colLinePos2.Add(2 + DrawAria.Width);
        htc.ColLinePos = colLinePos2;

        var rowLinePosL2 = new List<float>();
        var linesL2 = new List<Tuple<bool, int, int, int>>();

        int i2 = 0;
        lastPos = colLinePos2.Last();
        float constH2 = 6;
        float posY = bp_y + Mm(8);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        posY += Mm(constH2);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        // A third row line sits Mm(4) lower with no horizontal line, giving an unboxed strip for
        // the footnote.
        posY += Mm(4);
        rowLinePosL2.Add(posY);

        htc.RowLinePos = rowLinePosL2;
        htc.Lines = linesL2;
        //3行目じゃないときは線を引く
        i2 = htc.RowLinePos.Count - 2;
        foreach (int add in Enumerable.Range(0, colLinePos2.Count))
          htc.Lines.Add(new Tuple<bool, int, int, int>(false, add, 0, i2));

        var texts2 = new List<Tuple<string, int, float, float, StringPoint>>();

        posX2 = (colLinePos2[0] + colLinePos2[1]) / 2 - 2;
        posY = (rowLinePosL2[0] + rowLinePosL2[1]) / 2;
        texts2.Add(new Tuple<string, int, float, float, StringPoint>("上部構造評点のうち最小の値", 0, posX2, posY, StringPoint.CenterCenter));
        {
          string calcAns = string.Empty;
          //最上階であるA面での判定も行う
          double sJudgeMin = !wm_.IsHeavySnowRegion ? wm_.superStJudge_.sJudge_min : Math.Min(wm_.superStJudge_.sJudge_min, wm_.superStJudge_heavySnow.sJudge_min);
          // The ranges are 1.5 and up, 1.0 to under 1.5, 0.7 to under 1.0, and everything else.
          // For example, 1.0 gives 一応倒壊しない and 0.69 gives 倒壊する可能性が高い. A NaN fails every comparison
          // and also lands in the last branch.
          if (sJudgeMin >= 1.5)
            calcAns = "倒壊しない";
          else if (sJudgeMin < 1.5 && sJudgeMin >= 1.0)
            calcAns = "一応倒壊しない";
          else if (sJudgeMin < 1.0 && sJudgeMin >= 0.7)
            calcAns = "倒壊する可能性がある";
          else
            calcAns = "倒壊する可能性が高い";

          posX2 = (colLinePos2[1] + colLinePos2[2]) / 2 - 2;
          posY = (rowLinePosL2[0] + rowLinePosL2[1]) / 2;
          // The category is chosen from the unrounded value, while the text is rounded to two
          // decimals. So 1.497 prints as "1.50 (一応倒壊しない)".
          texts2.Add(new Tuple<string, int, float, float, StringPoint>($"{sJudgeMin:0.00} ({calcAns})", 0, posX2, posY, StringPoint.CenterCenter));

          posX2 = colLinePos2[0] + 2;
          posY = rowLinePosL2[2];
          texts2.Add(new Tuple<string, int, float, float, StringPoint>("注)1.5以上:倒壊しない 1.0～1.5未満:一応倒壊しない 0.7～1.0未満:倒壊する可能性がある 0.7未満:倒壊する可能性が高い", 1, posX2, posY, StringPoint.BottomLeft));
        }

        foreach (Tuple<string, int, float, float, StringPoint> add in texts2)
        {
          Tuple<string, float> fontSetting = null;
          //任意のフォントをセットMSゴシック,TimesNewRomanをサポート
          switch (add.Item2)
          {
            // This mapping differs from the tables above: code 0 is ＭＳ 明朝 10.5 and code 1 is ＭＳ 明朝
            // 8.
            case 0:
              fontSetting = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
              break;
            case 1:
              fontSetting = new Tuple<string, float>("ＭＳ 明朝", 8);
              break;
            case 2:
              fontSetting = new Tuple<string, float>("Times New Roman", 6f);
              break;
          }
          htc.text.Add(new WriteLineText()
          {
            text = add.Item1,
            stringPoint = add.Item5,
            font = fontSetting,
            IsOuttoEnd = false,
            pos = new PointF(add.Item3, add.Item4)
          });
        }

        // The cursor goes Mm(4) below the strip's line so the next heading clears the footnote.
        bp_y = rowLinePosL2.Last() + Mm(4);
        hangar.Add(htc);
      }

      WriteTable noteTable;

      //その他注意事項
      {
        hangar.Add(new WriteLineText() { text = "【その他注意事項】", IsContentsText = false, stringPoint = StringPoint.CenterLeft, font = new Tuple<string, float>("ＭＳ ゴシック", 10.5f), IsOuttoEnd = false, pos = new PointF(-5, bp_y + Mm(5)) });

        var htc = new WriteTable();
        noteTable = htc;
        float posX2 = 0;

        // A single column spans the full drawing width.
        posX2 = 2;
        var colLinePos2 = new List<float>();
        colLinePos2.Add(posX2);
        colLinePos2.Add(2 + DrawAria.Width);
        htc.ColLinePos = colLinePos2;

        var rowLinePosL2 = new List<float>();
        var linesL2 = new List<Tuple<bool, int, int, int>>();

        int i2 = 0;
        lastPos = colLinePos2.Last();
        float constH2 = 5.7f;
        float posY = bp_y + Mm(8);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        // Five rows get no horizontal line and a sixth closes the box. The result is one cell six
        // rows tall, with lines only at rows 0 and 6; `i2++` keeps the index aligned with the row
        // count.
        foreach (int add in Enumerable.Range(0, 5))
        {
          posY += Mm(constH2);
          rowLinePosL2.Add(posY);
          i2++;
        }

        posY += Mm(constH2);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        htc.RowLinePos = rowLinePosL2;
        htc.Lines = linesL2;
        // `i2` becomes 6, so both side lines run from the top line to the bottom line.
        i2 = htc.RowLinePos.Count - 1;
        foreach (int add in Enumerable.Range(0, colLinePos2.Count))
          htc.Lines.Add(new Tuple<bool, int, int, int>(false, add, 0, i2));

        //BoxText
        {
          var sFormat = new StringFormat();
          sFormat.Alignment = StringAlignment.Near;
          sFormat.LineAlignment = StringAlignment.Near;
          sFormat.FormatFlags = StringFormatFlags.FitBlackBox;

          // The notes box starts 2 units inside the top-left corner and is the full width minus 40
          // wide with a fixed height of 128. Text beyond that area is left to the drawing code.
          float w = colLinePos2[1] - colLinePos2[0] - 40;
          float h = 128f;
          htc.ba_text.Add(new WriteBoxArrangementText()
          {
            text = pcm.pOther_Text,
            format = sFormat,
            font = new Tuple<string, float>("ＭＳ 明朝", 9.5f),
            IsOuttoEnd = false,
            rect = new RectangleF(colLinePos2[0] + 2, rowLinePosL2[0] + 2, w, h)
          });

          // The cursor moves to the notes table's bottom line, and the diagnostician grid below is
          // placed from it.
          bp_y = rowLinePosL2.Last();
          hangar.Add(htc);
        }
      }

      //診断者の記載欄
      {
        // This grid has no heading and starts at `bp_y + Mm(8)` like the other tables.
        var htc = new WriteTable();
        float posX2 = 0;
        float posY = 0;

        posX2 = 2;
        var colLinePos2 = new List<float>();
        colLinePos2.Add(posX2);
        posX2 += Mm(18);
        colLinePos2.Add(posX2);
        posX2 += Mm(42);
        colLinePos2.Add(posX2);
        posX2 += Mm(17);
        colLinePos2.Add(posX2);
        posX2 += Mm(27);
        colLinePos2.Add(posX2);
        colLinePos2.Add(2 + DrawAria.Width);
        htc.ColLinePos = colLinePos2;

        var rowLinePosL2 = new List<float>();
        var linesL2 = new List<Tuple<bool, int, int, int>>();

        int i2 = 0;
        lastPos = colLinePos2.Last();
        float constH2 = 6;
        posY = bp_y + Mm(8);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        posY += Mm(constH2);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        posY += Mm(constH2);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        posY += Mm(constH2);
        rowLinePosL2.Add(posY);
        i2++;

        posY += Mm(constH2);
        rowLinePosL2.Add(posY);
        linesL2.Add(new Tuple<bool, int, int, int>(true, i2++, 0, colLinePos2.Count - 1));

        htc.RowLinePos = rowLinePosL2;
        htc.Lines = linesL2;
        foreach (int add in Enumerable.Range(0, colLinePos2.Count))
        {
          if (add < 2 || add > 4)
          {
            //0行目,1行目以外は下の線を引かない。その他の行は都度追加している
            i2 = rowLinePosL2.Count - 1;
            htc.Lines.Add(new Tuple<bool, int, int, int>(false, add, 0, i2));
          }
        }

        var texts2 = new List<Tuple<string, int, float, float, StringPoint>>();

        posX2 = (colLinePos2[0] + colLinePos2[1]) / 2 - 2;
        posY = (rowLinePosL2[0] + rowLinePosL2[1]) / 2;
        texts2.Add(new Tuple<string, int, float, float, StringPoint>("診断者", 0, posX2, posY, StringPoint.CenterCenter));
        posX2 = (colLinePos2[0] + colLinePos2[1]) / 2 - 2;
        posY = (rowLinePosL2[1] + rowLinePosL2[2]) / 2;
        texts2.Add(new Tuple<string, int, float, float, StringPoint>("所　属", 0, posX2, posY, StringPoint.CenterCenter));
        posX2 = (colLinePos2[0] + colLinePos2[1]) / 2 - 2;
        // 連絡先 centres across rows 2 to 4, the merged two-row contact band.
        posY = (rowLinePosL2[2] + rowLinePosL2[4]) / 2;
        texts2.Add(new Tuple<string, int, float, float, StringPoint>("連絡先", 0, posX2, posY, StringPoint.CenterCenter));

        posX2 = colLinePos2[1] + 2;
        posY = (rowLinePosL2[2] + rowLinePosL2[3]) / 2;
        // The postal mark and the Tel field sit on the upper of the two contact rows, each
        // left-anchored 2 units inside its column line.
        texts2.Add(new Tuple<string, int, float, float, StringPoint>("〒", 0, posX2, posY, StringPoint.CenterLeft));
        posX2 = colLinePos2[4] + 2;
        posY = (rowLinePosL2[2] + rowLinePosL2[3]) / 2;
        texts2.Add(new Tuple<string, int, float, float, StringPoint>("Tel    　(     )", 0, posX2, posY, StringPoint.CenterLeft));

        foreach (Tuple<string, int, float, float, StringPoint> add in texts2)
        {
          Tuple<string, float> fontSetting = null;
          switch (add.Item2)
          {
            case 0:
              fontSetting = new Tuple<string, float>("ＭＳ 明朝", 10.5f);
              break;
            case 1:
              fontSetting = new Tuple<string, float>("Times New Roman", 10.5f);
              break;
            case 2:
              fontSetting = new Tuple<string, float>("Times New Roman", 6f);
              break;
          }
          htc.text.Add(new WriteLineText()
          {
            text = add.Item1,
            stringPoint = add.Item5,
            font = fontSetting,
            IsOuttoEnd = false,
            pos = new PointF(add.Item3, add.Item4)
          });
        }

        // Unlike the earlier blocks, this one leaves `bp_y` unchanged, so on return it still holds
        // the bottom of the notes table.
        hangar.Add(htc);
      }
    }
    #endregion
  }
}
