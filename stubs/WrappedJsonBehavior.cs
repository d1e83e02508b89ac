// Host stand-in: .NET's WCF, which IIS ran this service on, binds a wrapped JSON request body
// ({"UserName":"..","Password":".."}) to the operation's parameters by member name. Mono's WCF
// reads only the first member, so the web root's Web.config adds this behavior to the endpoint.
// Members that are missing bind as null, as in .NET. Mono also crashes the host process while
// writing the fault of an operation that throws; here the error goes back as an HTTP 500 whose
// JSON body is the exception's message.
using System;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Xml.Linq;

public class WrappedJsonBehavior : WebHttpBehavior
{
    protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
    {
        return new WrappedJsonRequestFormatter(operationDescription);
    }

    protected override void AddServerErrorHandlers(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
        endpointDispatcher.ChannelDispatcher.ErrorHandlers.Clear();
        endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new JsonErrorHandler());
    }

    private class JsonErrorHandler : IErrorHandler
    {
        public bool HandleError(Exception error)
        {
            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            fault = Message.CreateMessage(version, null, error.Message, new DataContractJsonSerializer(typeof(string)));
            fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
            HttpResponseMessageProperty response = new HttpResponseMessageProperty();
            response.StatusCode = HttpStatusCode.InternalServerError;
            response.Headers[HttpResponseHeader.ContentType] = "application/json; charset=utf-8";
            fault.Properties.Add(HttpResponseMessageProperty.Name, response);
        }
    }

    private class WrappedJsonRequestFormatter : IDispatchMessageFormatter
    {
        private readonly OperationDescription operation;

        public WrappedJsonRequestFormatter(OperationDescription operation)
        {
            this.operation = operation;
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            if (OperationContext.Current != null)
                OperationContext.Current.Extensions.Add(new WebOperationContext(OperationContext.Current));
            XElement body = message.IsEmpty ? new XElement("root") : XElement.Load(message.GetReaderAtBodyContents());
            MessagePartDescriptionCollection parts = operation.Messages[0].Body.Parts;
            for (int i = 0; i < parameters.Length; i++)
            {
                XElement member = body.Element(parts[i].Name);
                parameters[i] = member == null || (string)member.Attribute("type") == "null"
                    ? null
                    : Convert.ChangeType(member.Value, parts[i].Type);
            }
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            throw new NotSupportedException();
        }
    }
}

public class WrappedJsonBehaviorElement : BehaviorExtensionElement
{
    public override Type BehaviorType
    {
        get { return typeof(WrappedJsonBehavior); }
    }

    protected override object CreateBehavior()
    {
        return new WrappedJsonBehavior();
    }
}
