/*
 * Turns the app's web-service interfaces into Refit proxies, one static method per interface, all
 * sharing the single RefitSettings that serializes with Newtonsoft. Each method first reads
 * BrideLorMainApp.IsNetworkReachable, then picks an HttpClient and hands it to RestService.For.
 * The client comes from one of three places: the caller, ZallariaApiHttpClient.CreateVanilla, or
 * one of the ZallariaApiHttpClient builders that take an AccessCredentialsMaintainer resolved from
 * Splat. The Json settings are the only state the methods share. Factories with a credentials
 * maintainer depend on that type being registered in Splat before they are called.
 */
using System.Net.Http;
using Refit;
using BrideLor.Authentication;
using Splat;
using BrideLor.Models;

namespace BrideLor.Services.Factory
{
    /// <summary>
    /// Builds Refit clients for the app's web services. Every factory checks
    /// BrideLorMainApp.IsNetworkReachable first and throws AppNetworkError when it is false. Nothing
    /// is cached, so each call makes a new Refit proxy.
    /// </summary>
    public class ServiceFactory
    {
        // The models name their JSON fields with Newtonsoft's [JsonProperty].
        static readonly RefitSettings Json = new RefitSettings(new NewtonsoftJsonContentSerializer());

        /// <summary>
        /// Built on the vanilla client without an AccessCredentialsMaintainer, unlike the
        /// authenticated factories further down.
        /// </summary>
        public static IAuthenticationV1 CreateAuthenticationService()
        {
            // Runs before the reachability check, whatever its result. No other factory here calls
            // it.
            BrideLorMainApp.DisplayNetworkError();

            // Reachability is read only once, when the client is created. A client returned here
            // can still fail later if the network drops before a request is sent.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // Refit takes the base address from the HttpClient, so requests go wherever
                // CreateVanilla points that client.
                return RestService.For<IAuthenticationV1>(ZallariaApiHttpClient.CreateVanilla(), Json);
            }
            else
            {
                // By the time this throws, DisplayNetworkError has already run, so an offline
                // caller of this factory gets both that call and the exception.
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// The caller passes in the HttpClient, so the caller decides its base address, handlers
        /// and lifetime.
        /// </summary>
        public static IAuthenticationMFA CreateMFAService(HttpClient client)
        {
            // The caller's client is not touched when the network is unreachable. Whatever
            // happens, the caller still owns it and decides when to dispose it.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // Requests from this proxy travel through the caller's client, so every handler
                // and default header the caller attached to it applies to each MFA request.
                return RestService.For<IAuthenticationMFA>(client, Json);
            }
            else
            {
                // Every factory throws the same AppNetworkError type. A caller that catches it can
                // handle an offline failure from any factory in one place.
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Uses the caller's client, as CreateMFAService does.
        /// </summary>
        public static IAuthorizationV1 CreateAuthorizationService(HttpClient client)
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // As in CreateMFAService, the proxy sends every request through the caller's
                // HttpClient and its configuration.
                return RestService.For<IAuthorizationV1>(client, Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Uses the caller's client, as CreateMFAService does.
        /// </summary>
        public static IAuthorizedUserInfoService CreateAuthorizedUserInfoService(HttpClient client)
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // The caller's client sets the address and handlers for user-info requests. This
                // factory only adds the shared Json settings.
                return RestService.For<IAuthorizedUserInfoService>(client, Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// AccessCredentialsMaintainer is resolved from Splat on every call, so it must be
        /// registered before any authenticated factory runs. Splat returns null for a type that is
        /// not registered.
        /// </summary>
        public static INextPayDateService CreateNextPayDateService()
        {
            // Splat is queried only after the reachability check passes, so an offline call never
            // resolves AccessCredentialsMaintainer.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // The resolved maintainer goes straight into CreateAuthenticatedClient with no
                // null check. If nothing is registered, CreateAuthenticatedClient receives null,
                // and what happens next depends on that method.
                return RestService.For<INextPayDateService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Follows the same path as CreateNextPayDateService: check reachability, resolve the
        /// maintainer from Splat, build an authenticated client, and wrap it for
        /// IPayYtdCompensationService.
        /// </summary>
        public static IPayYtdCompensationService CreateYtdCompensationService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // A fresh authenticated client is built for this proxy. Two proxies made by
                // separate calls do not share an HttpClient instance created here.
                return RestService.For<IPayYtdCompensationService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Uses the same reachability check, Splat lookup and CreateAuthenticatedClient path as the
        /// other pay factories.
        /// </summary>
        public static IPayCompensationHistoryService CreateCompensationHistoryService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IPayCompensationHistoryService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Same interface as CreateAuthenticatedMetadataService, but built on the vanilla client,
        /// so no AccessCredentialsMaintainer is involved.
        /// </summary>
        public static IMetadataService CreateMetadataService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // The client comes from CreateVanilla, so metadata requests made through this
                // proxy never pass through an AccessCredentialsMaintainer.
                return RestService.For<IMetadataService>(ZallariaApiHttpClient.CreateVanilla(), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// The only difference from CreateMetadataService is the client, which here is built from
        /// AccessCredentialsMaintainer.
        /// </summary>
        public static IMetadataService CreateAuthenticatedMetadataService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // Both metadata factories return IMetadataService. Code holding the interface
                // cannot tell which client backs it, so the caller must choose the right factory.
                return RestService.For<IMetadataService>(ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Uses CreateAuthenticatedClientWithDecryptToken, which only CreateImmunizationService
        /// shares. The other authenticated factories use CreateAuthenticatedClient.
        /// </summary>
        public static ITimePunchService CreateTimePunchService()
        {
            // When offline this throws before the maintainer is resolved, like the other
            // authenticated factories.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // The maintainer goes to CreateAuthenticatedClientWithDecryptToken rather than
                // CreateAuthenticatedClient. Moving this service onto another builder changes how
                // its client is set up.
                return RestService.For<ITimePunchService>(
                                                          ZallariaApiHttpClient.CreateAuthenticatedClientWithDecryptToken(
                                                                                                                        Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Takes the standard authenticated path. Only the interface type differs from
        /// CreateNextPayDateService.
        /// </summary>
        public static ITimeOffService CreateTimeOffService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<ITimeOffService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path: the maintainer is resolved from Splat on each call, not
        /// held by this class.
        /// </summary>
        public static ICalendarService CreateCalendarService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<ICalendarService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path through CreateAuthenticatedClient, with the shared Json
        /// settings.
        /// </summary>
        public static IBenefitsService CreateBenefitsService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IBenefitsService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Built like the other authenticated factories, so it needs AccessCredentialsMaintainer
        /// registered before it is called.
        /// </summary>
        public static IStepupAuthService CreateStepupAuthService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IStepupAuthService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path. Offline calls throw AppNetworkError before any client is
        /// created.
        /// </summary>
        public static IPushNotificationService CreatePushNotificationService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IPushNotificationService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path through CreateAuthenticatedClient.
        /// </summary>
        public static ISSOByPartnerService CreateSSOByPartnerService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<ISSOByPartnerService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path. Each call resolves the maintainer and builds a new client.
        /// </summary>
        public static ICompanyDirectoryService CreateCompanyDirectoryService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<ICompanyDirectoryService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path, the same as CreateCompanyDirectoryService apart from the
        /// interface type.
        /// </summary>
        public static IShoutoutsService CreateShoutoutsService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IShoutoutsService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Takes the recognition-specific client instead of CreateAuthenticatedClient.
        /// </summary>
        public static IRecognitionService CreateRecognitionService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                // This is the one factory that calls CreateAuthenticatedClientForRecognition. It
                // still uses the same Splat-resolved maintainer and Json settings.
                return RestService.For<IRecognitionService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClientForRecognition(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path through CreateAuthenticatedClient.
        /// </summary>
        public static IMyDocumentsService CreateMyDocumentsService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IMyDocumentsService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path. The maintainer must already be registered in Splat.
        /// </summary>
        public static IEmployeeProfileService CreateEmployeeProfileService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IEmployeeProfileService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Has no else branch, but behaves the same as the other factories.
        /// </summary>
        public static ITimeSheetService CreateTimeSheetService()
        {
            // The return inside this block ends the method whenever the network is reachable.
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<ITimeSheetService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }

            // Reached only when IsNetworkReachable was false, because the branch above always
            // returns.
            throw new AppNetworkError();
        }

        /// <summary>
        /// Standard authenticated path with an explicit else branch.
        /// </summary>
        public static ITasksAndNotificationsService CreateTasksAndNotificationsService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<ITasksAndNotificationsService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path through CreateAuthenticatedClient.
        /// </summary>
        public static IManageEmployeesService CreateManageEmployeesService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IManageEmployeesService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// Standard authenticated path. Offline calls throw before Splat is queried.
        /// </summary>
        public static IManageTimeCardService CreateManageTimeCardService()
        {
            if (BrideLorMainApp.IsNetworkReachable)
            {
                return RestService.For<IManageTimeCardService>(
                    ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
            }
            else
            {
                throw new AppNetworkError();
            }
        }

        /// <summary>
        /// The guard is inverted so it throws early. The result is the same as the if/else form
        /// above.
        /// </summary>
        public static ICompanyNewsService CreateCompanyNewsService()
        {
            // The negated check leaves the reachable path as the straight-line code below the
            // guard.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                throw new AppNetworkError();
            }

            // Runs only after the guard has passed. It resolves the maintainer and builds an
            // authenticated client, as in the if/else factories.
            return RestService.For<ICompanyNewsService>(
                ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
        }

        /// <summary>
        /// Uses the same early-throw guard as CreateCompanyNewsService, followed by the standard
        /// authenticated client.
        /// </summary>
        public static IATSService CreateATSService()
        {
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                throw new AppNetworkError();
            }

            // Reached only when the network is reachable. The maintainer from Splat goes to
            // CreateAuthenticatedClient.
            return RestService.For<IATSService>(
                ZallariaApiHttpClient.CreateAuthenticatedClient(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
        }

        /// <summary>
        /// Built on the chat-specific client variant.
        /// </summary>
        public static IMobileChatService CreateMobileChatService()
        {
            // Throws before the chat client is built, so CreateAuthenticatedClientForChat never
            // runs while offline.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                throw new AppNetworkError();
            }

            // The only use of CreateAuthenticatedClientForChat in this class. The maintainer still
            // comes from Splat on each call.
            return RestService.For<IMobileChatService>(
                ZallariaApiHttpClient.CreateAuthenticatedClientForChat(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
        }

        /// <summary>
        /// Built on the features-specific client variant.
        /// </summary>
        public static IFeatureCheckService CreateFeatureCheckService()
        {
            // The early-throw guard keeps the features client from being created while offline.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                throw new AppNetworkError();
            }

            // The only use of CreateAuthenticatedClientForFeatures here. It takes the same
            // Splat-resolved maintainer as the other authenticated variants.
            return RestService.For<IFeatureCheckService>(
                ZallariaApiHttpClient.CreateAuthenticatedClientForFeatures(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
        }

        /// <summary>
        /// Shares the decrypt-token client with CreateTimePunchService.
        /// </summary>
        public static IImmunizationService CreateImmunizationService()
        {
            // Offline calls throw here, before the maintainer is resolved or a client is built.
            if (!BrideLorMainApp.IsNetworkReachable)
            {
                throw new AppNetworkError();
            }

            // CreateAuthenticatedClientWithDecryptToken also backs CreateTimePunchService, so
            // changing that builder affects both proxies.
            return RestService.For<IImmunizationService>(
                ZallariaApiHttpClient.CreateAuthenticatedClientWithDecryptToken(Locator.Current.GetService<AccessCredentialsMaintainer>()), Json);
        }
    }
}
