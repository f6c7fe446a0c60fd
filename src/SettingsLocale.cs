using UnityEngine;

/// <summary>
/// Texts of the notifications and the share message, in the device language. They are picked on
/// each read, so they are valid before any Awake has run. The languages are the ones
/// SettingsTheme names the app in; any other language gets English.
/// </summary>
public static class SettingsLocale
{
    public static string PushText1
    {
        get
        {
            return Localise(
                "Your coloring page is waiting for you. Come back and finish it!",
                "Je kleurplaat wacht op je. Kom terug en maak hem af!",
                "Dein Malbild wartet auf dich. Komm zurück und mal es fertig!",
                "Ton coloriage t'attend. Reviens le terminer !",
                "Seu desenho está esperando. Volte e termine de colorir!",
                "Tu dibujo te espera. ¡Vuelve y termínalo!",
                "Il tuo disegno ti aspetta. Torna a finirlo!",
                "Ваша раскраска ждёт вас. Вернитесь и закончите её!",
                "你的著色頁在等你，回來完成它吧！");
        }
    }

    public static string PushTextNew
    {
        get
        {
            return Localise(
                "New coloring pages are available!",
                "Er zijn nieuwe kleurplaten!",
                "Neue Malvorlagen sind da!",
                "De nouveaux coloriages sont disponibles !",
                "Novos desenhos para colorir disponíveis!",
                "¡Hay nuevos dibujos para colorear!",
                "Nuovi disegni da colorare disponibili!",
                "Доступны новые раскраски!",
                "新的著色頁已經上線！");
        }
    }

    // The app's link is appended to this text.
    public static string ShareMessage
    {
        get
        {
            return Localise(
                "Look what I colored! Get the app here: ",
                "Kijk wat ik heb ingekleurd! Download de app hier: ",
                "Schau, was ich gemalt habe! Hol dir die App hier: ",
                "Regarde ce que j'ai colorié ! Télécharge l'appli ici : ",
                "Veja o que eu colori! Baixe o app aqui: ",
                "¡Mira lo que he coloreado! Descarga la app aquí: ",
                "Guarda cosa ho colorato! Scarica l'app qui: ",
                "Посмотри, что я раскрасил! Скачай приложение здесь: ",
                "看看我塗的顏色！在這裡下載應用程式：");
        }
    }

    private static string Localise(string english, string dutch, string german, string french, string portuguese, string spanish, string italian, string russian, string chinese)
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Dutch:
                return dutch;
            case SystemLanguage.German:
                return german;
            case SystemLanguage.French:
                return french;
            case SystemLanguage.Portuguese:
                return portuguese;
            case SystemLanguage.Spanish:
                return spanish;
            case SystemLanguage.Italian:
                return italian;
            case SystemLanguage.Russian:
                return russian;
            case SystemLanguage.Chinese:
                return chinese;
            default:
                return english;
        }
    }
}
