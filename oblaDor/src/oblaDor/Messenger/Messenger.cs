using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;

namespace oblaDor
{
    public class Messenger
    {
        DataSetMessages MyDataSet;

        public Messenger()
        {
            this.MyDataSet =
                new DataSetMessages();

            this.MyDataSet.Clear();
        }

        public Messenger(string MessageFileName)
        {
            this.MyDataSet =
                new DataSetMessages();

            this.LoadMessageFile(MessageFileName);
        }

        [System.Runtime.CompilerServices.IndexerName("Message")]
        public Message this[int MessageID]
        {
            get
            {
                Message Result =
                    null;

                oblaDor.DataSetMessages.tabMessagesRow[] drCollection =
                    (DataSetMessages.tabMessagesRow[])this.MyDataSet.tabMessages.Select("ID=" + MessageID.ToString());

                if (drCollection != null && drCollection.Length > 0)
                {
                    Result =
                        new Message(
                            drCollection[0]);
                }

                if (Result == null)
                {
                    throw new ArgumentException("Message mit ID " + MessageID.ToString() + " nicht gefunden!");
                }

                return Result;
            }
        }

        public void LoadMessageFile(string MessageFileName)
        {
            this.MyDataSet.Clear();

            this.MyDataSet.ReadXml(MessageFileName, XmlReadMode.InferTypedSchema);

            this.MyDataSet.AcceptChanges();
        }
    }

    public class Message
    {
        List<ActionTag> MyActionTags;
        public enum MessageProtoColType
        {
            ProtNoEntry = 0,
            ProtInformation = 1,
            ProtError = 2,
            ProtWarning = 3,
        }

        DataSetMessages.tabMessagesRow MyMessageRow;

        protected internal Message(DataSetMessages.tabMessagesRow drMsg)
        {
            this.MyActionTags =
                null;

            this.MyMessageRow =
                null;

            this.MyMessageRow =
                drMsg;
        }

        public string Title
        {
            get
            {
                return this.MyMessageRow.Caption;
            }
        }

        public MsgBoxStyle Buttons
        {
            get
            {
                return (MsgBoxStyle)this.MyMessageRow.MsgBoxButtons;
            }
        }

        public MsgBoxStyle Symbol
        {
            get
            {
                return (MsgBoxStyle)this.MyMessageRow.MsgBoxSymbol;
            }
        }

        public MsgBoxStyle DefaultButton
        {
            get
            {
                return (MsgBoxStyle)this.MyMessageRow.MsgBoxDefaultButtons;
            }
        }

        public MsgBoxStyle Modus
        {
            get
            {
                return (MsgBoxStyle)this.MyMessageRow.MsgBoxModus;
            }
        }

        public int ID
        {
            get
            {
                return this.MyMessageRow.ID;
            }
        }

        public MessageProtoColType ProtoColType
        {
            get
            {
                return (MessageProtoColType)this.MyMessageRow.ProtocolType;
            }
        }

        public List<ActionTag> ActionTags
        {
            get
            {
                if (this.MyActionTags == null)
                {
                    this.MyActionTags =
                        new List<ActionTag>();

                    DataSetMessages.tabActionTagsRow[] CellAT =
                        (DataSetMessages.tabActionTagsRow[])this.MyMessageRow.GetChildRows("FK_tabMessages_tabActionTags");

                    for (int Index = 0; Index <= CellAT.Length - 1; Index++)
                    {
                        DataSetMessages.tabActionTagsRow drAT =
                            CellAT[Index];

                        ActionTag Item =
                            new ActionTag(drAT);

                        this.MyActionTags.Add(Item);
                    }
                }

                return this.MyActionTags;
            }
        }


        public MsgBoxResult Show()
        {
            string[] TextCollection =
                new string[0];

            return this.Show(TextCollection);
        }

        public MsgBoxResult Show(string arg0)
        {
            string[] TextCollection =
                new string[1];

            TextCollection[0] = arg0;

            return this.Show(TextCollection);
        }

        public MsgBoxResult Show(string arg0, string arg1)
        {
            string[] TextCollection =
                new string[2];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;

            return this.Show(TextCollection);
        }

        public MsgBoxResult Show(string arg0, string arg1, string arg2)
        {
            string[] TextCollection =
                new string[3];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;

            return this.Show(TextCollection);
        }


        public MsgBoxResult Show(string arg0, string arg1, string arg2, string arg3)
        {
            string[] TextCollection =
                new string[4];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;
            TextCollection[3] = arg3;

            return this.Show(TextCollection);
        }

        public MsgBoxResult Show(string arg0, string arg1, string arg2, string arg3, string arg4)
        {
            string[] TextCollection =
                new string[5];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;
            TextCollection[3] = arg3;
            TextCollection[4] = arg4;

            return this.Show(TextCollection);
        }

        public MsgBoxResult Show(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5)
        {
            string[] TextCollection =
                new string[6];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;
            TextCollection[3] = arg3;
            TextCollection[4] = arg4;
            TextCollection[5] = arg5;

            return this.Show(TextCollection);
        }


        public string Text()
        {
            string[] TextCollection =
                new string[0];

            return this.Text(TextCollection);
        }

        public string Text(string arg0)
        {
            string[] TextCollection =
                new string[1];

            TextCollection[0] = arg0;

            return this.Text(TextCollection);
        }

        public string Text(string arg0, string arg1)
        {
            string[] TextCollection =
                new string[2];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;

            return this.Text(TextCollection);
        }

        public string Text(string arg0, string arg1, string arg2)
        {
            string[] TextCollection =
                new string[3];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;

            return this.Text(TextCollection);
        }


        public string Text(string arg0, string arg1, string arg2, string arg3)
        {
            string[] TextCollection =
                new string[4];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;
            TextCollection[3] = arg3;

            return this.Text(TextCollection);
        }

        public string Text(string arg0, string arg1, string arg2, string arg3, string arg4)
        {
            string[] TextCollection =
                new string[5];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;
            TextCollection[3] = arg3;
            TextCollection[4] = arg4;

            return this.Text(TextCollection);
        }

        public string Text(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5)
        {
            string[] TextCollection =
                new string[6];

            TextCollection[0] = arg0;
            TextCollection[1] = arg1;
            TextCollection[2] = arg2;
            TextCollection[3] = arg3;
            TextCollection[4] = arg4;
            TextCollection[5] = arg5;

            return this.Text(TextCollection);
        }


        public MsgBoxResult Show(string[] args)
        {
            return Interaction.MsgBox(this.Text(args), (MsgBoxStyle)(MyMessageRow.MsgBoxButtons + MyMessageRow.MsgBoxSymbol + MyMessageRow.MsgBoxDefaultButtons + MyMessageRow.MsgBoxModus), MyMessageRow.Caption + " - Nr.:" + MyMessageRow.ID.ToString());
        }

        public string Text(string[] args)
        {
            string Result =
                MyMessageRow.Text.Trim();

            if (args != null && Result.Length > 0)
            {
                for (int Index = 0; Index <= args.Length - 1; Index++)
                {
                    string SearchFor =
                        "{arg" + Index.ToString().Trim() + "}";

                    Result =
                        Result.Replace(SearchFor, args[Index]);
                }
            }

            return Result;
        }
    }
}
