/*
 * Docking window that hosts one CAD panel filling its whole client area, exposes that panel to
 * callers, and passes refresh requests down to the panel so its nested canvas repaints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace RaltaTra.pre.LorbeVex.UI
{
  /// <summary>
  /// キャドデータを表示します。
  /// </summary>
  public class CadDockContent : DockContent
  {
    public CadDockContent()
    {
      // Creates and configures _cadPanel, so this must run before CadPanel or Refresh is used.
      InitializeComponent();
    }

    /// <summary>
    /// Read-only: callers configure the panel itself rather than replacing it.
    /// </summary>
    public Cad.CadPanel CadPanel
    {
      get
      {
        return _cadPanel;
      }
    }

    /// <summary>
    /// Mono's Refresh repaints the direct children only; the canvas sits inside the CAD panel.
    /// </summary>
    public override void Refresh()
    {
      base.Refresh();
      _cadPanel.Refresh();
    }

    /// <summary> 
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows フォーム デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      _cadPanel = new Cad.CadPanel();
      SuspendLayout();
      // 
      // _cadPanel
      // 
      _cadPanel.CanvasBackColor = Color.White;
      _cadPanel.CenterOfVision = null;
      _cadPanel.Dock = DockStyle.Fill;
      _cadPanel.GridStyle = Cad.GridStyle.CrossWeight;
      _cadPanel.Location = new Point(0, 0);
      _cadPanel.Module = 910;
      _cadPanel.Name = "_cadPanel";
      _cadPanel.Orientation = Cad.Orientation.XY;
      _cadPanel.Size = new Size(642, 431);
      _cadPanel.TabIndex = 0;
      _cadPanel.ViewMode = Cad.ViewModes.Normal;
      _cadPanel.ViewPoint = null;
      // 
      // CadDockContent
      // 
      AutoScaleDimensions = new SizeF(6F, 12F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(642, 431);
      Controls.Add(_cadPanel);
      Name = "CadDockContent";
      Text = "入力画面";
      ResumeLayout(false);
    }

    #endregion
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Added to Controls, so base disposal also disposes it.
    /// </summary>
    private Cad.CadPanel _cadPanel;
  }
}
