// Stand-in for the project-management web service (and its browser sign-in page), for
// development and tests; not the real service.
// Serves the SOAP exchange at /components/services/MSProjectexchange.asmx and a sign-in page
// stand-in at /pages/Login.aspx, on Kestrel. Start it with
//   dotnet ExchangeService.dll --urls http://127.0.0.1:5080 [--seed path/to/seed.json] [--clientId name]
// The seed defaults to the seed.json beside the binary.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SoapCore;

namespace ExchangeService
{
    public static class Program
    {
        public const string ServicePath = "/components/services/MSProjectexchange.asmx";

        public const string LoginPath = "/pages/Login.aspx";

        // The only client the sign-in page knows, unless --clientId names another.
        public const string AddInClientId = "MSProjectPlugin";

        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);

            string knownClientId = builder.Configuration["clientId"] ?? AddInClientId;
            string seedPath = builder.Configuration["seed"];
            seedPath = string.IsNullOrEmpty(seedPath)
                ? Path.Combine(AppContext.BaseDirectory, "seed.json")
                : Path.GetFullPath(seedPath);
            ExchangeState state = ExchangeState.Load(seedPath);

            builder.Services.AddSingleton(state);
            builder.Services.AddHttpContextAccessor();
            builder.Services.AddSoapCore();
            builder.Services.AddSingleton<IMSProjectExchange, MSProjectExchangeService>();

            WebApplication app = builder.Build();

            app.MapGet(LoginPath, (HttpContext context) => SignIn(context, state, knownClientId));

            // WebApplication is also an endpoint builder; the middleware form is the one meant.
            ((IApplicationBuilder)app).UseSoapEndpoint<IMSProjectExchange>(options =>
            {
                options.Path = ServicePath;
                options.EncoderOptions = new[] { new SoapEncoderOptions() };
                options.SoapSerializer = SoapSerializer.XmlSerializer;
            });

            app.Run();
        }

        /// <summary>
        /// Stands in for the browser sign-in: no form and no password, it signs in at once and
        /// sends the browser back to ReturnUrl with a new token, or with an error for an unknown
        /// client.
        /// </summary>
        private static IResult SignIn(HttpContext context, ExchangeState state, string knownClientId)
        {
            string clientId = context.Request.Query["ClientId"].ToString();
            string returnUrl = context.Request.Query["ReturnUrl"].ToString();

            if (string.IsNullOrEmpty(returnUrl) || !Uri.TryCreate(returnUrl, UriKind.Absolute, out Uri _))
                return Results.Text("Не указан адрес возврата (ReturnUrl).", "text/plain; charset=utf-8", statusCode: StatusCodes.Status400BadRequest);

            string separator = returnUrl.Contains('?') ? "&" : "?";
            if (clientId != knownClientId)
            {
                string error = $"Вход для приложения «{clientId}» не разрешён.";
                return Results.Redirect(returnUrl + separator + "error=" + Uri.EscapeDataString(error));
            }
            return Results.Redirect(returnUrl + separator + "token=" + state.IssueToken());
        }
    }
}
