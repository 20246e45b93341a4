/*
 * Sends a Message carrying the text and type over MVVM Light's default Messenger to whichever
 * recipient is registered for it.
 */
using GalaSoft.MvvmLight.Messaging;
using System;

namespace ZarzadzanieHotelem.Model
{
    public static class MessageBoxZH
    {
        public static void ShowMessageBox(String messageText, TypeOfMessage typeOfMessage)
        {
            Messenger.Default.Send(new Message {Text = messageText,TypeMessage=typeOfMessage });
        }
    }
}
