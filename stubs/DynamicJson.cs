// Stand-in for the DynamicJson library (namespace Codeplex.Data), which no package registry here
// serves. It holds only what Config calls and hands the parsing on to Newtonsoft.Json.
using System.Dynamic;
using Newtonsoft.Json.Linq;

namespace Codeplex.Data
{
    public class DynamicJson : DynamicObject
    {
        private readonly JObject obj;

        private DynamicJson(JObject obj)
        {
            this.obj = obj;
        }

        public static dynamic Parse(string json)
        {
            return new DynamicJson(JObject.Parse(json));
        }

        public bool IsDefined(string name)
        {
            return obj.ContainsKey(name);
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            JToken token;
            result = null;
            if (!obj.TryGetValue(binder.Name, out token)) return false;
            switch (token.Type)
            {
                case JTokenType.Integer:
                case JTokenType.Float: result = token.Value<double>(); break;
                case JTokenType.String: result = token.Value<string>(); break;
                case JTokenType.Null: break;
                default: result = token; break;
            }
            return true;
        }
    }
}
