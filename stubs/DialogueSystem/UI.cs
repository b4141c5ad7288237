// Stand-in for the Dialogue System's UI layer: the abstract dialogue UI and its controls (root,
// subtitles, response menu, QTEs, alerts) that the project's own UI classes derive from, bark UIs,
// subtitles, responses and formatted text.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class Emphasis
    {
        public Color color;
        public Emphasis(Color color) { this.color = color; }
    }

    public class FormattedText
    {
        public string text;
        public Emphasis[] emphases = new Emphasis[0];

        /// <summary>Turns [em1]..[em4] tags into emphases with the database's colours and strips them.</summary>
        public static FormattedText Parse(string rawText, EmphasisSetting[] emphasisSettings)
        {
            // Only [em1] to [em4] are handled here, and each gives just a colour with no position
            // or length; the Dialogue System's parser also handles markup such as [pic=#],
            // [position=#], [var=] and [lua()] and records where each emphasis starts and how long
            // it runs.
            var emphases = new List<Emphasis>();
            foreach (Match m in Regex.Matches(rawText ?? "", @"\[em([1-4])\]"))
                emphases.Add(new Emphasis(emphasisSettings[int.Parse(m.Groups[1].Value) - 1].color));
            return new FormattedText { text = Regex.Replace(rawText ?? "", @"\[/?em[1-4]\]", ""), emphases = emphases.ToArray() };
        }
    }

    public class CharacterInfo
    {
        public string Name;
        public Transform transform;
        public CharacterType characterType;
        public bool IsPlayer { get { return characterType == CharacterType.PC; } }
    }

    public class Subtitle
    {
        public CharacterInfo speakerInfo;
        public CharacterInfo listenerInfo;
        public FormattedText formattedText;
    }

    public class Response
    {
        public FormattedText formattedText;
        public DialogueEntry destinationEntry;
    }

    public class SelectedResponseEventArgs : EventArgs
    {
        public Response response;
        public SelectedResponseEventArgs(Response response) { this.response = response; }
    }

    public interface IBarkUI
    {
        void Bark(Subtitle subtitle);
        bool IsPlaying { get; }
    }

    public abstract class AbstractUIRoot
    {
        public abstract void Show();
        public abstract void Hide();
    }

    public abstract class AbstractUIControls
    {
        public abstract void SetActive(bool value);
        public void Show() { SetActive(true); }
        public void Hide() { SetActive(false); }
    }

    public abstract class AbstractUISubtitleControls : AbstractUIControls
    {
        public abstract void SetSubtitle(Subtitle subtitle);
        public virtual void ShowSubtitle(Subtitle subtitle) { SetSubtitle(subtitle); Show(); }
    }

    public abstract class AbstractUIResponseMenuControls : AbstractUIControls
    {
        /// <summary>Lists the responses; a choice goes back through the dialogue UI on target's OnClick.</summary>
        public abstract void ShowResponses(Subtitle subtitle, Response[] responses, Transform target);
    }

    public abstract class AbstractUIQTEControls : AbstractUIControls
    {
        public abstract bool AreVisible { get; }
        public abstract void ShowIndicator(int index);
        public abstract void HideIndicator(int index);
    }

    public abstract class AbstractUIAlertControls : AbstractUIControls
    {
        public float alertDoneTime;
        public abstract bool IsVisible { get; }
        public abstract void SetMessage(string message, float duration);
        public bool IsDone { get { return DialogueTime.time >= alertDoneTime; } }

        public virtual void ShowMessage(string message, float duration)
        {
            alertDoneTime = DialogueTime.time + duration;
            SetMessage(message, duration);
            Show();
        }
    }

    public abstract class AbstractDialogueUIControls : AbstractUIControls
    {
        public abstract AbstractUISubtitleControls NPCSubtitle { get; }
        public abstract AbstractUISubtitleControls PCSubtitle { get; }
        public abstract AbstractUIResponseMenuControls ResponseMenu { get; }
        public abstract void ShowPanel();

        public override void SetActive(bool value)
        {
            if (value) return;
            NPCSubtitle.Hide();
            PCSubtitle.Hide();
            ResponseMenu.Hide();
        }
    }

    public abstract class AbstractDialogueUI : MonoBehaviour
    {
        public abstract AbstractUIRoot UIRoot { get; }
        public abstract AbstractDialogueUIControls Dialogue { get; }
        public abstract AbstractUIQTEControls QTEs { get; }
        public abstract AbstractUIAlertControls Alert { get; }

        public event EventHandler<SelectedResponseEventArgs> SelectedResponseHandler;

        public virtual void Awake() { }

        public virtual void Start()
        {
            Dialogue.SetActive(false);
            QTEs.SetActive(false);
            Alert.SetActive(false);
            UIRoot.Hide();
        }

        public virtual void Update()
        {
            if (Alert.IsVisible && Alert.IsDone) HideAlert();
        }

        public virtual void Open()
        {
            UIRoot.Show();
            Dialogue.ShowPanel();
        }

        public virtual void Close()
        {
            Dialogue.SetActive(false);
            if (!Alert.IsVisible) UIRoot.Hide();
        }

        public virtual void ShowSubtitle(Subtitle subtitle)
        {
            Dialogue.ResponseMenu.Hide();
            (subtitle.speakerInfo.IsPlayer ? Dialogue.NPCSubtitle : Dialogue.PCSubtitle).Hide();
            (subtitle.speakerInfo.IsPlayer ? Dialogue.PCSubtitle : Dialogue.NPCSubtitle).ShowSubtitle(subtitle);
        }

        /// <summary>
        /// The timeout argument is ignored in this stub, so no response timer runs, whereas the
        /// Dialogue System starts a timer on the response menu when timeout is positive.
        /// </summary>
        public virtual void ShowResponses(Subtitle subtitle, Response[] responses, float timeout)
        {
            Dialogue.PCSubtitle.Hide();
            Dialogue.ResponseMenu.ShowResponses(subtitle, responses, transform);
            Dialogue.ResponseMenu.Show();
        }

        public virtual void HideResponses() { Dialogue.ResponseMenu.Hide(); }

        public virtual void OnClick(object data)
        {
            if (SelectedResponseHandler != null) SelectedResponseHandler(this, new SelectedResponseEventArgs(data as Response));
        }

        public virtual void ShowAlert(string message, float duration)
        {
            UIRoot.Show();
            Alert.ShowMessage(message, duration);
        }

        public virtual void HideAlert()
        {
            Alert.Hide();
            if (!DialogueManager.IsConversationActive) UIRoot.Hide();
        }
    }
}
