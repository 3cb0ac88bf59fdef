namespace SASMetaView.My {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [global::Microsoft.VisualBasic.HideModuleName(), GeneratedCode("MyTemplate", "8.0.0.0")]
    static class MyProject {

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices {

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public override bool Equals(object o) {
                return base.Equals(global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(o));
            }
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public override int GetHashCode() {
                return base.GetHashCode();
            }
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            internal new global::System.Type GetType() {
                return typeof(global::SASMetaView.My.MyProject.MyWebServices);
            }
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public override string ToString() {
                return base.ToString();
            }

            [global::System.Diagnostics.DebuggerHidden()]
            static private T Create__Instance__<T>(T instance) where T : new()
            {
			    if (instance == null)
				    return new T();
			    else
				    return instance;
		    }

            [global::System.Diagnostics.DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance)
            {
                instance = default(T);
            }

            [global::System.Diagnostics.DebuggerHidden()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public MyWebServices()
            {
            }
        }

        static private readonly ThreadSafeObjectProvider<global::SASMetaView.My.MyComputer> m_ComputerObjectProvider = new ThreadSafeObjectProvider<global::SASMetaView.My.MyComputer>();
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        static internal global::SASMetaView.My.MyComputer Computer
        {
            [DebuggerHidden()]
            get {
                return m_ComputerObjectProvider.GetInstance;
            }
        }

        static private readonly ThreadSafeObjectProvider<global::SASMetaView.My.MyApplication> m_AppObjectProvider = new ThreadSafeObjectProvider<global::SASMetaView.My.MyApplication>();
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        static internal global::SASMetaView.My.MyApplication Application
        {
            [DebuggerHidden()]
            get {
                return m_AppObjectProvider.GetInstance;
            }
        }

        static private readonly ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User>();
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.User")]
        static internal global::Microsoft.VisualBasic.ApplicationServices.User User
        {
            [DebuggerHidden()]
            get {
                return m_UserObjectProvider.GetInstance;
            }
        }

        static private readonly ThreadSafeObjectProvider<MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyWebServices>();
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.WebServices")]
        static internal MyWebServices WebServices
        {
            [DebuggerHidden()]
            get {
                return m_MyWebServicesObjectProvider.GetInstance;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.InteropServices.ComVisible(false)]
        sealed internal class ThreadSafeObjectProvider<T>
        where T : new()
        {

            readonly global::Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context = new global::Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();
            internal T GetInstance
            {
                [DebuggerHidden()]
                get {
                    T Value = m_Context.Value;
                    if ((object)Value == null)
                    {
                        Value = new T();
                        m_Context.Value = Value;
                    }
                    return Value;
                }
            }

            [DebuggerHidden()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public ThreadSafeObjectProvider()
            {
            }
        }
    }
}
