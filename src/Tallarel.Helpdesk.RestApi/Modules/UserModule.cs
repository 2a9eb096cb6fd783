/*
 * Serves the /users REST routes: listing users with filters and paging, fetching the caller's own
 * account or one user by id, and the anonymous account flows of sign-up, password reset and
 * activation. Every handler is a lambda that captures the three injected services. Read routes
 * turn domain users into REST resources through the presenter. Write routes call the user service
 * first and then commit with unitOfWork.SaveChanges.
 */
namespace Tallarel.Helpdesk.RestApi.Modules
{
    using Tallarel.Helpdesk.RestModels;
    using Tallarel.Helpdesk.RestModels.New;
    using DomainModel.Users;
    using Models;
    using Nancy;
    using Nancy.ModelBinding;
    using Nancy.Responses;
    using Presentation.Presenters;
    using RestApi;
    using Specifications;
    using UnitOfWork;
    using Users;
    using Users.Filters;


    public class UserModule : NancyModule
    {
        /// <summary>
        /// Only registers handlers. The base path "/users" prefixes every route, so "/me" is served
        /// at "/users/me".
        /// </summary>
        public UserModule(
            IUserService userService,
            IUnitOfWork unitOfWork,
            IPresenter<User, RestModels.Resources.User> userPresenter)
            : base("/users")
        {
            Get["/"] = _ =>
                       {
                           this.RequireAuthentication();
                           var queryParams = this.Bind<GetCollectionQueryParams<UserSpecification>>();
                           // With no filter in the query, an empty specification is used, so its
                           // filters go to GetUsers.
                           var filter = queryParams.Filter ?? new UserSpecification();

                           var users = userService.GetUsers(filter.AsEnumerableFilters);

                           // Offset and limit from the query string cut the users into one page.
                           var paginationResult = 
                               new Pagination.PaginationResult<User>(users, queryParams.Offset, queryParams.Limit);

                           // Each user on the page is mapped through the presenter into its REST
                           // resource.
                           var usersDto = 
                               paginationResult.Cast(userPresenter.Present);

                           return Response.AsJson(usersDto);
                       };

            Get["/me"] = _ =>
                         {
                             this.RequireAuthentication();

                             // Only a UserIdentity carries the domain User, so any other identity
                             // type gets 401.
                             if (Context.CurrentUser is UserIdentity userIdentity)
                             {
                                 return Response.AsJson(userPresenter.Present(userIdentity.User));
                             }

                             return HttpStatusCode.Unauthorized;
                         };

            Post["/"] = _ =>
                        {
                            // This route has no authentication call, so anonymous callers can
                            // create end users.
                            var newUser = this.Bind<NewUser>();

                            var newUserObject = userService.CreateEndUser(newUser.Email, newUser.FullName, newUser.Password);

                            unitOfWork.SaveChanges();

                            // The new Id is read only after SaveChanges has run, and it is sent
                            // back with 201 Created.
                            return Response.AsJson(new { Id = newUserObject.Id }, HttpStatusCode.Created);
                        };

            Post["/reset-password"] = _ =>
                                      {
                                          var resetPasswordModel = this.Bind<ResetPasswordModel>();

                                          userService.ResetPassword(resetPasswordModel.UserNameOrEmail);

                                          // The reset request is saved here; the set-new-password
                                          // and activate routes also call SaveChanges in this
                                          // module.
                                          unitOfWork.SaveChanges();

                                          return HttpStatusCode.NoContent;
                                      };

            Post["/set-new-password"] = _ =>
                                        {
                                            var setNewPasswordModel = this.Bind<SetNewPasswordModel>();

                                            // The token from the reset request decides which
                                            // user's password changes.
                                            userService.SetNewPassword(setNewPasswordModel.Token, setNewPasswordModel.NewPassword);

                                            unitOfWork.SaveChanges();

                                            return HttpStatusCode.NoContent;
                                        };

            Get["/validate-password-reset-token"] = _ =>
                                                    {
                                                        // The token comes from the query string, for example
                                                        // ?token=abc, and not from model binding.
                                                        string tokenString = Request.Query["token"];
                                                        userService.ValidatePasswordResetToken(tokenString);

                                                        // 200 is returned whenever validation returns
                                                        // normally. Nothing is saved, since this route never
                                                        // calls SaveChanges.
                                                        return HttpStatusCode.OK;
                                                    };
            
            Post["/activate"] = _ =>
                                {
                                    var activateUserModel = this.Bind<ActivateUserModel>();

                                    userService.ActivateUser(activateUserModel.ActivationToken);

                                    unitOfWork.SaveChanges();

                                    return HttpStatusCode.NoContent;
                                };
            
            Get["/{id}"] = _ =>
                           {
                               this.RequireAuthentication();
                               // The id is bound from the route segment, so /users/42 gives Id 42.
                               var getItemModel = this.Bind<GetItem<int>>();
                               var user = userService.Get(getItemModel.Id);

                               return Response.AsJson(
                                   userPresenter.Present(user),
                                   HttpStatusCode.OK);
                           };
        }
    }
}
