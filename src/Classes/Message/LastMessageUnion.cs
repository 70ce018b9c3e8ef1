/*
 * Carries a last message that may arrive either as a list or as a MessageData object; each
 * implicit conversion sets one field and leaves the other null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace GaldaLia.Classes.Message
{
    public struct LastMessageUnion 
    {
      
        public List<object> AnythingArray;
        public MessageData LastMessageClass;
        public static implicit operator LastMessageUnion(List<object> anythingArray) => new LastMessageUnion() { AnythingArray = anythingArray };
        public static implicit operator LastMessageUnion(MessageData lastMessageClass) => new LastMessageUnion() { LastMessageClass = lastMessageClass };
    }

}
