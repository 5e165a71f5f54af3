namespace oblaDor.My
{
    /// <summary>
    ///   Der My-Namensraum des Projekts: nur My.Application.Info (Name und Version dieser Bibliothek).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0")]
    internal static class MyProject
    {
        private static readonly MyApplication MyApplicationInstance = new MyApplication();

        internal static MyApplication Application
        {
            get { return MyApplicationInstance; }
        }

        internal sealed class MyApplication
        {
            internal global::System.Reflection.AssemblyName Info
            {
                get { return typeof(MyProject).Assembly.GetName(); }
            }
        }
    }
}
