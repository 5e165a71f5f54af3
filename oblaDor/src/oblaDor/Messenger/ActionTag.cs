namespace oblaDor
{
    public class ActionTag
    {
        int MyMessageID;
        int MyID;
        string MyCommand;
        string MyDescription;

        internal ActionTag(DataSetMessages.tabActionTagsRow drAT)
        {
            this.MyMessageID =
                -1;
            this.MyID =
                -1;
            this.MyCommand =
                "";
            this.MyDescription =
                "";

            this.MyMessageID =
                drAT.MessageID;
            this.MyID =
                drAT.ID;
            this.MyCommand =
                drAT.ActionTag;
            this.MyDescription =
                drAT.Description;
        }

        public int MessageID
        {
            get
            {
                return this.MyMessageID;
            }
        }

        public int ID
        {
            get
            {
                return this.MyID;
            }
        }
        public string Command
        {
            get
            {
                return this.MyCommand;
            }
        }

        public string Description
        {
            get
            {
                return this.MyDescription;
            }
        }
    }
}
