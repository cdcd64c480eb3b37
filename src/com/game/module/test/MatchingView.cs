using System;

namespace com.game.module.test
{
    /// <summary>
    /// The "matching…" overlay: shows a line of text while a match is sought; its cancel button runs the
    /// action the opener gives (which cancels the request and closes the overlay).
    /// </summary>
    public class MatchingView : BaseView<MatchingView>
    {
        private Action cancelAction;
        private string contentText = string.Empty;
        private UILabel contentLabel;

        public override string url
        {
            get { return "UI/Matching/MatchingView.assetbundle"; }
        }

        public string content
        {
            get { return contentText; }
            set
            {
                contentText = value;
                if (contentLabel != null)
                {
                    contentLabel.text = value;
                }
            }
        }

        public void OpenView(Action cancelAction)
        {
            this.cancelAction = cancelAction;
            OpenView();
        }

        protected override void Init()
        {
            contentLabel = FindInChild<UILabel>("content");
            FindInChild<Button>("btn_cancel").onClick = go =>
            {
                if (cancelAction != null)
                {
                    cancelAction();
                }
            };
        }

        protected override void HandleAfterOpenView()
        {
            contentLabel.text = contentText;
        }
    }
}
