using Microsoft.VisualBasic.CompilerServices;
using System;
using System.IO;
using System.Data;
using System.Runtime.CompilerServices;
using System.Threading;

namespace oblaDor.Validators
{
    public class PathValidator : Validator
    {
        private object _InValidateMessage;
        private bool _IsEmptyAllowed;
        private bool _IsEmpty;

        public delegate void ValidatingEventHandler();
        private ValidatingEventHandler ValidatingEvent;
        public event ValidatingEventHandler Validating
        {
            add
            {
                ValidatingEventHandler validatingEventHandler = this.ValidatingEvent;
                ValidatingEventHandler validatingEventHandler2;
                do
                {
                    validatingEventHandler2 = validatingEventHandler;
                    ValidatingEventHandler value2 = (ValidatingEventHandler)Delegate.Combine(validatingEventHandler2, value);
                    validatingEventHandler = Interlocked.CompareExchange<ValidatingEventHandler>(ref this.ValidatingEvent, value2, validatingEventHandler2);
                }
                while (validatingEventHandler != validatingEventHandler2);
            }
            remove
            {
                ValidatingEventHandler validatingEventHandler = this.ValidatingEvent;
                ValidatingEventHandler validatingEventHandler2;
                do
                {
                    validatingEventHandler2 = validatingEventHandler;
                    ValidatingEventHandler value2 = (ValidatingEventHandler)Delegate.Remove(validatingEventHandler2, value);
                    validatingEventHandler = Interlocked.CompareExchange<ValidatingEventHandler>(ref this.ValidatingEvent, value2, validatingEventHandler2);
                }
                while (validatingEventHandler != validatingEventHandler2);
            }
        }

        public delegate void ValidatedEventHandler();
        private ValidatedEventHandler ValidatedEvent;
        public event ValidatedEventHandler Validated
        {
            add
            {
                ValidatedEventHandler validatedEventHandler = this.ValidatedEvent;
                ValidatedEventHandler validatedEventHandler2;
                do
                {
                    validatedEventHandler2 = validatedEventHandler;
                    ValidatedEventHandler value2 = (ValidatedEventHandler)Delegate.Combine(validatedEventHandler2, value);
                    validatedEventHandler = Interlocked.CompareExchange<ValidatedEventHandler>(ref this.ValidatedEvent, value2, validatedEventHandler2);
                }
                while (validatedEventHandler != validatedEventHandler2);
            }
            remove
            {
                ValidatedEventHandler validatedEventHandler = this.ValidatedEvent;
                ValidatedEventHandler validatedEventHandler2;
                do
                {
                    validatedEventHandler2 = validatedEventHandler;
                    ValidatedEventHandler value2 = (ValidatedEventHandler)Delegate.Remove(validatedEventHandler2, value);
                    validatedEventHandler = Interlocked.CompareExchange<ValidatedEventHandler>(ref this.ValidatedEvent, value2, validatedEventHandler2);
                }
                while (validatedEventHandler != validatedEventHandler2);
            }
        }

        public delegate void InvalidatedEventHandler();
        private InvalidatedEventHandler InvalidatedEvent;
        public event InvalidatedEventHandler Invalidated
        {
            add
            {
                InvalidatedEventHandler invalidatedEventHandler = this.InvalidatedEvent;
                InvalidatedEventHandler invalidatedEventHandler2;
                do
                {
                    invalidatedEventHandler2 = invalidatedEventHandler;
                    InvalidatedEventHandler value2 = (InvalidatedEventHandler)Delegate.Combine(invalidatedEventHandler2, value);
                    invalidatedEventHandler = Interlocked.CompareExchange<InvalidatedEventHandler>(ref this.InvalidatedEvent, value2, invalidatedEventHandler2);
                }
                while (invalidatedEventHandler != invalidatedEventHandler2);
            }
            remove
            {
                InvalidatedEventHandler invalidatedEventHandler = this.InvalidatedEvent;
                InvalidatedEventHandler invalidatedEventHandler2;
                do
                {
                    invalidatedEventHandler2 = invalidatedEventHandler;
                    InvalidatedEventHandler value2 = (InvalidatedEventHandler)Delegate.Remove(invalidatedEventHandler2, value);
                    invalidatedEventHandler = Interlocked.CompareExchange<InvalidatedEventHandler>(ref this.InvalidatedEvent, value2, invalidatedEventHandler2);
                }
                while (invalidatedEventHandler != invalidatedEventHandler2);
            }
        }

        public PathValidator(string Name) : base(Name)
        {
            this._InValidateMessage = null;
            this._IsEmptyAllowed = false;
            this._IsEmpty = false;
        }

        public bool EmptyAllowed
        {
            get
            {
                return this._IsEmptyAllowed;
            }
            set
            {
                this._IsEmptyAllowed = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this._IsEmpty;
            }
        }

        public override Validator Clone()
        {
            throw new NotSupportedException("Clone wird von diesem Validator nicht unterstützt");
        }

        public override string ErrorText
        {
            get
            {
                return "";
            }
        }

        public override object InValidateMessage
        {
            get
            {
                return this._InValidateMessage;
            }
        }

        public override bool Validate(object Value)
        {
            bool result = true;
            bool checkPath = true;
            if (this.GeneralMessage == null)
            {
                throw new ArgumentException("General-Message wurde nicht angegeben!");
            }
            this._InValidateMessage = null;
            this._IsEmpty = false;
            ValidatingEventHandler validatingEvent = this.ValidatingEvent;
            if (validatingEvent != null)
            {
                validatingEvent();
            }
            string text = Value.ToString();
            if (text.Trim().Length == 0)
            {
                this._IsEmpty = true;
                if (!this._IsEmptyAllowed)
                {
                    result = false;
                }
                checkPath = false;
            }
            if (checkPath)
            {
                result = false;
                try
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(text);
                    if (directoryInfo.Exists)
                    {
                        result = true;
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            if (!result)
            {
                if (this._InValidateMessage == null)
                {
                    this._InValidateMessage = RuntimeHelpers.GetObjectValue(this.GeneralMessage);
                }
                InvalidatedEventHandler invalidatedEvent = this.InvalidatedEvent;
                if (invalidatedEvent != null)
                {
                    invalidatedEvent();
                }
            }
            else
            {
                ValidatedEventHandler validatedEvent = this.ValidatedEvent;
                if (validatedEvent != null)
                {
                    validatedEvent();
                }
            }
            return result;
        }

        public override bool Validate(object Value, DataRow DetailRow)
        {
            throw new NotSupportedException("Validate für DataRows wird von diesem Validator nicht unterstützt");
        }
    }
}
