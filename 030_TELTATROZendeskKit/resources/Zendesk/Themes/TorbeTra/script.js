document.addEventListener('DOMContentLoaded', function () {});
