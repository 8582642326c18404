namespace ludomania
{
    public partial class Resource
    {
        public partial class Id
        {
            public const int banner_container = 2131165184;
            public const int Heading = 2131165185;
            public const int Image = 2131165186;
            public const int SubHeading = 2131165187;
            public const int webview = 2131165188;
            public const int webviewclt = 2131165189;
        }

        public partial class Layout
        {
            public const int activityludo = 2131296256;
            public const int customlayout = 2131296257;
            public const int ludo = 2131296258;
        }
    }
}
