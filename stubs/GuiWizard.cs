// Stand-in for the wizard control library (namespace Gui.Wizard) that the report wizard's Form1 is
// built on; the library is not to be had here. It holds only the members Form1 calls: a frame
// that shows one page at a time with Back, Next and Cancel below it, the pages with their events,
// and the header and info panels that paint their titles.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);

    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        /// <summary>
        /// The page the wizard goes to; a handler sets it to another page, or to the page being
        /// left to stay there.
        /// </summary>
        public WizardPage Page { get; set; }
    }

    /// <summary>
    /// The wizard frame: its pages in order, one shown at a time, and the buttons below them.
    /// </summary>
    public class Wizard : UserControl
    {
        public Button btnBack = new Button();
        public Button btnNext = new Button();
        private Button btnCancel = new Button();
        private Panel pnlButtons = new Panel();
        private WizardPage page;

        public Wizard()
        {
            Pages = new List<WizardPage>();
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Height = 48;
            btnBack.SetBounds(248, 12, 75, 23);
            btnBack.Text = "< Back";
            btnBack.Click += delegate { Back(); };
            btnNext.SetBounds(328, 12, 75, 23);
            btnNext.Text = "Next >";
            btnNext.Click += delegate { Next(); };
            btnCancel.SetBounds(408, 12, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Click += delegate { Cancel(); };
            pnlButtons.Controls.AddRange(new Control[] { btnBack, btnNext, btnCancel });
            Controls.Add(pnlButtons);
        }

        public List<WizardPage> Pages { get; private set; }

        public bool NextEnabled
        {
            get { return btnNext.Enabled; }
            set { btnNext.Enabled = value; }
        }

        public bool BackEnabled
        {
            get { return btnBack.Enabled; }
            set { btnBack.Enabled = value; }
        }

        public bool CancelEnabled
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

        /// <summary>Raised by Cancel; a handler that sets Cancel keeps the wizard open.</summary>
        public event CancelEventHandler CloseFromCancel;

        protected override void OnLoad(EventArgs e)
        {
            pnlButtons.SendToBack();
            foreach (WizardPage p in Pages)
            {
                p.Visible = false;
            }
            if (Pages.Count > 0)
                ActivatePage(Pages[0]);
            base.OnLoad(e);
        }

        public void Next()
        {
            if (page.IsFinishPage)
            {
                FindForm().Close();
                return;
            }
            NextTo(Pages[Pages.IndexOf(page) + 1]);
        }

        public void NextTo(WizardPage next)
        {
            PageEventArgs args = new PageEventArgs(next);
            page.OnCloseFromNext(args);
            if (args.Page == page)
                return;
            ActivatePage(args.Page);
            args.Page.OnShowFromNext(this);
        }

        public void Back()
        {
            BackTo(Pages[Pages.IndexOf(page) - 1]);
        }

        public void BackTo(WizardPage previous)
        {
            PageEventArgs args = new PageEventArgs(previous);
            page.OnCloseFromBack(args);
            if (args.Page != page)
                ActivatePage(args.Page);
        }

        private void ActivatePage(WizardPage next)
        {
            if (page != null)
                page.Visible = false;
            page = next;
            page.Visible = true;
            btnBack.Enabled = Pages.IndexOf(page) > 0;
            btnNext.Text = page.IsFinishPage ? "Finish" : "Next >";
        }

        private void Cancel()
        {
            CancelEventArgs args = new CancelEventArgs();
            if (CloseFromCancel != null)
                CloseFromCancel(this, args);
            if (!args.Cancel)
                FindForm().Close();
        }
    }

    /// <summary>
    /// One page of the wizard; the frame raises its events as the user moves on or back.
    /// </summary>
    public class WizardPage : Panel
    {
        public bool IsFinishPage { get; set; }

        public event EventHandler ShowFromNext;
        public event PageEventHandler CloseFromNext;
        public event PageEventHandler CloseFromBack;

        internal void OnShowFromNext(Wizard wizard)
        {
            if (ShowFromNext != null)
                ShowFromNext(wizard, EventArgs.Empty);
        }

        internal void OnCloseFromNext(PageEventArgs e)
        {
            if (CloseFromNext != null)
                CloseFromNext(this, e);
        }

        internal void OnCloseFromBack(PageEventArgs e)
        {
            if (CloseFromBack != null)
                CloseFromBack(this, e);
        }
    }

    /// <summary>
    /// The band at the top of a page: title, description and a picture on the right.
    /// </summary>
    public class Header : UserControl
    {
        private string title = string.Empty;
        private string description = string.Empty;
        private Image image;

        public string Title
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        public string Description
        {
            get { return description; }
            set { description = value; Invalidate(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(title, bold, Brushes.Black, 8, 8);
            }
            e.Graphics.DrawString(description, Font, Brushes.Black, 24, 28);
            if (image != null)
                e.Graphics.DrawImage(image, Width - image.Width - 8, (Height - image.Height) / 2);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }

    /// <summary>
    /// A welcome or closing page: a picture on the left and the page title beside it.
    /// </summary>
    public class InfoContainer : UserControl
    {
        private string pageTitle = string.Empty;
        private Image image;

        public string PageTitle
        {
            get { return pageTitle; }
            set { pageTitle = value; Invalidate(); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null)
                e.Graphics.DrawImage(image, 0, 0);
            using (Font title = new Font(Font.FontFamily, 12, FontStyle.Bold))
            {
                e.Graphics.DrawString(pageTitle, title, Brushes.Black, new RectangleF(172, 8, Width - 180, 44));
            }
        }
    }

    /// <summary>
    /// An info page with a text below its title.
    /// </summary>
    public class InfoPage : InfoContainer
    {
        private string pageText = string.Empty;

        public string PageText
        {
            get { return pageText; }
            set { pageText = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(pageText, Font, Brushes.Black, new RectangleF(172, 56, Width - 180, Height - 112));
        }
    }
}
