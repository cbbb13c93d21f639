/*
 * Replaces the DevExpress message-box button captions with Korean text, and supplies fixed Korean
 * dialog messages and English dialog captions through read-only static properties.
 */
using DevExpress.Xpf.Core;

namespace SOLMERIO.Controller
{
    //DevExpress DxMessage한글화 처리
    public class MyDXMessageBoxLocalizer : DXMessageBoxLocalizer
    {
        /// <summary>
        /// The base table is filled first so that every default entry exists; the AddString calls
        /// then overwrite only the OK, Yes and No captions, and all other buttons keep the base
        /// text.
        /// </summary>
        protected override void PopulateStringTable()
        {
            base.PopulateStringTable();

            // 확인(OK)
            AddString(DXMessageBoxStringId.Ok, "확인");
            // 예/아니오(YES/NO)
            AddString(DXMessageBoxStringId.Yes, "예");
            AddString(DXMessageBoxStringId.No, "아니오");
        }
    }

    /// <summary>
    /// Each property returns its private field and has no setter, so callers can read these
    /// messages but cannot set them through this class.
    /// </summary>
    public static class DialogMessage
    {
        //Message
        private static string ERRMSG01 = "접근 권한이 없습니다.";
        private static string SYSTEMMSG01 = "프로그램을 종료합니다.";
        private static string SYSTEMMSG02 = "정상적으로 저장되었습니다!";
        private static string SYSTEMMSG03 = "데이터 저장에 실패했습니다.\n다시 시도하거나 관리자에게 문의하세요.";
        private static string SYSTEMMSG04 = "정상적으로 삭제되었습니다!";
        private static string SYSTEMMSG05 = "데이터 삭제에 실패했습니다.\n다시 시도하거나 관리자에게 문의하세요.";

        //Property Return Message
        public static string AuthErrorMsg { get { return ERRMSG01; } }
        public static string ProgramCloseMsg { get { return SYSTEMMSG01; } }
        public static string SaveMsg { get { return SYSTEMMSG02; } }
        public static string SaveErrorMsg { get { return SYSTEMMSG03; } }
        public static string DeleteMsg { get { return SYSTEMMSG04; } }
        public static string DeleteErrorMsg { get { return SYSTEMMSG05; } }

    }
    /// <summary>
    /// All captions are English except the access-error caption, which is Korean.
    /// </summary>
    public static class DialogCaption
    {
        //Caption
        private static string ERRCAPTION01 = "접근 권한 에러";
        private static string SYSTEMCaption01 = "EXIT";
        private static string SYSTEMCaption02 = "SAVE";
        private static string SYSTEMCaption03 = "DELETE";

        //Property Return Message
        public static string AuthErrorCaption { get { return ERRCAPTION01; } }
        public static string ProgramCloseCaption { get { return SYSTEMCaption01; } }
        public static string SaveCaption { get { return SYSTEMCaption02; } }
        public static string DeleteCaption { get { return SYSTEMCaption03; } }

    }
}
