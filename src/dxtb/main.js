// Starts the editor. DXTB includes this last, after all of its markup and after EditorName (the
// hidden textarea that is posted) is set.
(function () {
   var doc = document.getElementById('Editor_Composition').contentWindow.document;
   doc.designMode = 'on';
   doc.body.innerHTML = EditorName.value;
   // The iframe's onblur does not fire in current browsers when focus leaves the frame, so the
   // content is also copied on submit.
   if (EditorName.form) EditorName.form.addEventListener('submit', TransValue);
})();
