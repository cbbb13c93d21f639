/*
 * Checks that, with MyDXMessageBoxLocalizer set as the active DXMessageBox localizer, the OK, Yes
 * and No texts come back in Korean.
 */
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Core;
using SOLMERIO.Controller;
using Xunit;

namespace SOLMERIO.Tests
{
    public class LocalizerTests
    {
        [Fact]
        public void MessageBoxButtonsAreKorean()
        {
            // As DXMainWindow sets it: OK, Yes and No are replaced by the Korean texts.
            XtraLocalizer<DXMessageBoxStringId>.Active = new MyDXMessageBoxLocalizer();

            Assert.Equal("확인", XtraLocalizer<DXMessageBoxStringId>.Active.GetLocalizedString(DXMessageBoxStringId.Ok));
            Assert.Equal("예", XtraLocalizer<DXMessageBoxStringId>.Active.GetLocalizedString(DXMessageBoxStringId.Yes));
            Assert.Equal("아니오", XtraLocalizer<DXMessageBoxStringId>.Active.GetLocalizedString(DXMessageBoxStringId.No));
        }
    }
}
