// Stand-in for the Unity scene "BlogScene": the objects, components, fields, listeners and animation events its scripts use.
using Blog;
using UnityEngine;
using UnityEngine.UI;

namespace Scenes
{
    public static class BlogScene
    {
        public static void Build()
        {
            var canvas = Kit.Obj("Canvas");
            var scena = Kit.Add<ScenaControler>(canvas);
            canvas.AddComponent<MenuManager>();

            // the list of posts: the template item is cloned by BlogManager.AddBlog
            var item = Kit.Obj(canvas, "Blogs/Viewport/Content/BlogItem", false);
            var listItem = Kit.Add<BlogListItem>(item,
                "title", Kit.Tmp(item.transform, "Title"),
                "content", Kit.Tmp(item.transform, "Content"),
                "blogPreview", Kit.Image(item.transform, "Picture"),
                "likeCount", Kit.Tmp(item.transform, "Likes", "0"),
                "commCount", Kit.Tmp(item.transform, "Comments", "0"),
                "notifHolder", Kit.Obj(item, "Notif", false),
                "notifCount", Kit.Tmp(item.transform, "Notif/Count"));
            item.AddComponent<Image>();
            item.AddComponent<Button>().onClick.AddPersistentListener(listItem.OpenThis);

            // the opened post with its comments
            var preview = Kit.Obj(canvas, "BlogPreview", false);
            var comment = Engine.BuildAsset(() =>
            {
                var c = Kit.Obj("Comment");
                c.tag = "Comment";
                Kit.Add<CommentControl>(c, "author", Kit.Tmp(c.transform, "Author"), "content", Kit.Tmp(c.transform, "Content"));
                return c;
            });
            var blogPreview = Kit.Add<BlogPreview>(preview,
                "title", Kit.Tmp(preview.transform, "Title"),
                "blogCover", Kit.Image(preview.transform, "Scroll View/Viewport/Content/Cover"),
                "content", Kit.Tmp(preview.transform, "Scroll View/Viewport/Content/Text"),
                "likes", Kit.Tmp(preview.transform, "Likes"),
                "scrollView", Kit.Obj(preview, "Scroll View").AddComponent<ScrollRect>(),
                "commContent", Kit.Obj(preview, "Scroll View/Viewport/Content"),
                "commPrefab", comment);
            var topComments = Kit.Tmp(preview.transform, "Scroll View/Viewport/Content/TopComments");
            Kit.Button(preview.transform, "ButtonClose", () => preview.SetActive(false));

            // the new post received (SetTitle)
            var popUp = Kit.Obj(canvas, "NewPostPopUp", false);
            Kit.Add<NewPostPopUp>(popUp, "blogPreview", Kit.Image(popUp.transform, "Picture"));
            var post2 = Kit.Tmp(popUp.transform, "Post");
            Kit.Button(popUp.transform, "ButtonClose", () => popUp.SetActive(false));

            Kit.Add<BlogManager>(Kit.Obj(canvas, "BlogManager"),
                "blogItem", listItem, "blogPreview", blogPreview, "newPostPopUp", popUp);
            Kit.Add<BlogLanguageController>(canvas,
                "topComments", topComments, "post", Kit.Tmp(canvas.transform, "Header/Post"), "post2", post2);

            Kit.Button(canvas.transform, "ButtonHome", scena.GoToHome);
            var cover = Kit.Obj(canvas, "Panel/TransitionCover");
            cover.AddComponent<AnimationEventController>();
            cover.AddComponent<Animator>()
                .AddClip(null, null, "Open", 0.5f)
                .AddClip("IsOpen", false, "Close", 0.5f, "GoToNextScene");
        }
    }
}
