// Stand-in for the SUIFW UI framework: the UIManager is the scene's UI root and a form is its
// child named after the form's class; showing a form activates it, hiding deactivates it.
using System;
using UnityEngine;

namespace SUIFW
{
    public enum UIFormType { Normal, Fixed, PopUp }
    public enum UIFormShowMode { Normal, ReverseChange, HideOther }
    public enum UIFormLucenyType { Lucency, Translucence, ImPenetrable, Pentrate }

    public class UIType
    {
        public UIFormType UIForms_Type = UIFormType.Normal;
        public UIFormShowMode UIForms_ShowMode = UIFormShowMode.Normal;
        public UIFormLucenyType UIForm_LucencyType = UIFormLucenyType.Lucency;
    }

    public class BaseUIForm : MonoBehaviour
    {
        public UIType CurrentUIType { get; } = new UIType();
        public Action<GameObject> closeEvent;

        public virtual void Display() => gameObject.SetActive(true);
        public virtual void Hiding() => gameObject.SetActive(false);
        protected void OpenUIForm(string uiFormName) => UIManager.GetInstance().ShowUIForms(uiFormName);
        public void CloseUIForm() => UIManager.GetInstance().CloseUIForms(GetType().Name);
    }

    public class UIManager : MonoBehaviour
    {
        static UIManager instance;

        void Awake() => instance = this;

        public static UIManager GetInstance() => instance;

        BaseUIForm Form(string uiFormName) => transform.Find(uiFormName)?.GetComponent<BaseUIForm>();

        public void ShowUIForms(string uiFormName) => Form(uiFormName)?.Display();

        /// <summary>Hides the form when it is open.</summary>
        public void CloseUIForms(string uiFormName)
        {
            var form = Form(uiFormName);
            if (form != null && form.gameObject.activeSelf) form.Hiding();
        }
    }
}
