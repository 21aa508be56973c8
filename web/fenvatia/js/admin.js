// The two functions the admin pages call: the message a save, audit or delete registers, and the delete buttons' confirmation.

// Shows the message, then goes to url when one is given, unless goOn is false.
function alertmsg(message, url, goOn) {
    alert(message);
    if (url && goOn !== false) {
        location.href = url;
    }
}

// Asks to confirm the delete; the post-back goes on only when the administrator answers yes.
function del() {
    return confirm("确定删除吗?");
}
